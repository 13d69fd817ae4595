/*
 * Person row of one inspection, tied to it by the required Revision_Id key.
 */
using System;

namespace IS.DaldeNia.Core.Data
{
    public class RevisionOfficialPerson
    {
        public long Id { get; set; }

        public long Revision_Id { get; set; }

        public bool? InvolvedAsResult { get; set; }

        public Guid? GuidErp { get; set; }
    }
}
