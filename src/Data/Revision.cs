/*
 * Inspection entity. RevisionPlan_Id is the mapped key behind RevisionPlan and is null when the
 * revision belongs to no plan, while the lookup references have no key properties and go through
 * convention-named columns. The navigations are virtual, so EF can load them lazily on proxies.
 */
using System.Collections.Generic;
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.Core.Data
{
    /// <summary>
    /// Inspection (table RevisionSet).
    /// </summary>
    public class Revision
    {
        public long Id { get; set; }

        public virtual Inspector Inspector { get; set; }

        public virtual RevisionType RevisionType { get; set; }

        public virtual RevisionFoundation RevisionFoundation { get; set; }

        public virtual RevisionLaw RevisionLaw { get; set; }

        public virtual RevisionPersonType RevisionPersonType { get; set; }

        public virtual RevisionRegisterState RevisionRegisterState { get; set; }

        public virtual RevisionNotificationType RevisionNotificationType { get; set; }

        public long? RevisionPlan_Id { get; set; }

        public virtual RevisionPlan RevisionPlan { get; set; }

        /// <summary>
        /// Starts as an empty list, not null, so results can be added to a revision not yet saved.
        /// </summary>
        public virtual ICollection<RevisionResult> RevisionResult { get; set; } = new List<RevisionResult>();

        public virtual ICollection<RevisionOfficialPerson> RevisionOfficialPerson { get; set; } = new List<RevisionOfficialPerson>();

        public string NumberERP { get; set; }

        public string MessageId { get; set; }

        public bool? IsSended { get; set; }

        public int? Status { get; set; }

        public bool? ERPChanged { get; set; }
    }
}
