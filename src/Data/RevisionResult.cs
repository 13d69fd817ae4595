/*
 * Result entity. The mapping makes Revision_Id and Revision the required link to one inspection,
 * and Revision.RevisionResult lists the results from the other side.
 */
using System;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Result of an inspection (table RevisionResultSet).
    /// </summary>
    public class RevisionResult
    {
        public long Id { get; set; }

        public long Revision_Id { get; set; }

        public virtual Revision Revision { get; set; }

        public bool? IsHasResult { get; set; }

        public Guid? rGuidErp { get; set; }

        public Guid? NumberGUIDERP { get; set; }

        public string MessageId { get; set; }

        public int? Status { get; set; }

        public bool? ERPChanged { get; set; }
    }
}
