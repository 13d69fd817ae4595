/*
 * Queries the official persons of one revision: all of them, those involved as a result, and those
 * with no GuidErp value yet.
 */
using System.Collections.Generic;
using System.Linq;

using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common;

using CodeFirstCore = IS.DaldeNia.Core.Data;

namespace IS.DaldeNia.DAL.Revision
{
    public class RevisionOfficialPersonDAO: AbstractDAO<CodeFirstCore.RevisionOfficialPerson>
    {
        public RevisionOfficialPersonDAO(UnitOfWork unitOfWork) : base(unitOfWork) { }
        
        public List<CodeFirstCore.RevisionOfficialPerson> GetRevisionOfficialPeopleByRevisionId(long revisionId)
        {
            // Ordered by Id; gives an empty list, not null, when the revision has no persons.
            return DbSet.Where(x => x.Revision_Id == revisionId).OrderBy( y => y.Id).ToList();
        }

        public List<CodeFirstCore.RevisionOfficialPerson> GetRevisionResultOfficialPeopleByRevisionId(long revisionId)
        {
            // Unlike the other two queries, this one applies no ordering.
            return DbSet.Where(x => x.Revision_Id == revisionId && x.InvolvedAsResult == true).ToList();
        }

        public List<CodeFirstCore.RevisionOfficialPerson> GetNewRevisionOfficialPeopleByRevisionId(long revisionId)
        {
            // Rows without a GuidErp value are the ones selected, in the same Id order as
            // GetRevisionOfficialPeopleByRevisionId.
            return DbSet.Where(x => x.Revision_Id == revisionId && !(x.GuidErp.HasValue)).OrderBy(y => y.Id).ToList();
        }
    }
}
