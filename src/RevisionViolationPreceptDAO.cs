/*
 * Gives data access to RevisionViolationPrecept entities through the base DbSet. Its one query
 * returns all precepts whose RevisionViolation_Id equals the given id, or an empty list when none
 * match.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common;
using System.Collections.Generic;
using System.Linq;

namespace IS.DaldeNia.DAL.Revision
{
    public class RevisionViolationPreceptDAO : AbstractDAO<RevisionViolationPrecept>
    {
        public RevisionViolationPreceptDAO(UnitOfWork unitOfWork)
            : base(unitOfWork)
        { }

        public List<RevisionViolationPrecept> GetRevisionViolationPreceptsByRevisionViolationId(long revisionViolationId)
        {
            return this.DbSet.Where(x => x.RevisionViolation_Id == revisionViolationId).ToList();
        }
    }
}
