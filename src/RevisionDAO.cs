/*
 * Reads revision records through one unit of work, mostly from the entity set with eager loading
 * and once through raw SQL. Lookups using FirstOrDefault return null when nothing matches, while
 * those using Single throw on an unknown id. Plan-level lists load fewer related sets than
 * GetById, and two checks report whether a revision has results or official persons attached.
 */
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using System.Data.Entity;

namespace IS.DaldeNia.DAL.Revision
{
    public class RevisionDAO : AbstractDAO<IS.DaldeNia.Core.Data.Revision>
    {

        public RevisionDAO(UnitOfWorkBase context)
            : base(context)
        {
        }

        /// <summary>
        /// Loads one revision with its inspector and that inspector's inspectorate, plus every
        /// lookup reference, its plan, results and official persons.
        /// </summary>
        public override IS.DaldeNia.Core.Data.Revision GetById(long id)
        {
            return this.DbSet
                .Include(x => x.Inspector.Inspectorate)
                .Include(x => x.RevisionType)
                .Include(x => x.RevisionFoundation)
                .Include(x => x.RevisionLaw)
                .Include(x => x.RevisionPersonType)
                .Include(x => x.RevisionRegisterState)
                .Include(x => x.RevisionNotificationType)
                .Include(x => x.RevisionPlan)
                .Include(x => x.RevisionResult)
                .Include(x => x.RevisionOfficialPerson)
                .Where(x => x.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// Returns all revisions of a plan, possibly an empty list, without the plan, results,
        /// official persons or inspectorate that GetById also loads.
        /// </summary>
        public List<IS.DaldeNia.Core.Data.Revision > GetByRevisionPlanId(long planId)
        {
            return this.DbSet
                .Include(x => x.Inspector)
                .Include(x => x.RevisionType)
                .Include(x => x.RevisionFoundation)
                .Include(x => x.RevisionLaw)
                .Include(x => x.RevisionPersonType)
                .Include(x => x.RevisionRegisterState)
                .Include(x => x.RevisionNotificationType)
                .Where(x => x.RevisionPlan_Id == planId).ToList();
        }

        /// <summary>
        /// Same loading as GetByRevisionPlanId, narrowed to revisions whose IsSended flag is true.
        /// </summary>
        public List<IS.DaldeNia.Core.Data.Revision> GetByRevisionPlanIdToSend(long planId)
        {
            return this.DbSet
                .Include(x => x.Inspector)
                .Include(x => x.RevisionType)
                .Include(x => x.RevisionFoundation)
                .Include(x => x.RevisionLaw)
                .Include(x => x.RevisionPersonType)
                .Include(x => x.RevisionRegisterState)
                .Include(x => x.RevisionNotificationType)
                .Where(x => x.RevisionPlan_Id == planId && x.IsSended == true).ToList();
        }

        public bool IsIssueRevisionResult(long id)
        {
            // Single throws when no revision has this id, so callers must pass an existing one.
            var revision = this.DbSet.Include(x => x.RevisionResult).Single(x => x.Id == id);

            return revision.RevisionResult != null && revision.RevisionResult.Any();
        }

        /// <summary>
        /// Matches NumberERP within one plan; if several revisions match, the first row the
        /// database returns is used.
        /// </summary>
        public IS.DaldeNia.Core.Data.Revision GetByNumberAndPlanId(long planId, string number)
        {
            return this.DbSet
                .Include(x => x.Inspector)
                .Include(x => x.RevisionType)
                .Include(x => x.RevisionFoundation)
                .Include(x => x.RevisionLaw)
                .Include(x => x.RevisionPersonType)
                .Include(x => x.RevisionRegisterState)
                .Include(x => x.RevisionNotificationType)
                .Where(x => x.RevisionPlan_Id == planId && x.NumberERP == number).FirstOrDefault();
        }

        public List<long> GetRevisionIdByPlanId(long revisionPlan_id)
        {
            // The WHERE on rp.Id drops revisions without a plan, so the LEFT JOIN acts as an inner
            // join, and GROUP BY returns each id once.
            return _unitOfWork.ExecuteQuery<long>(@"SELECT r.Id
                                                    FROM RevisionSet r
                                                    LEFT JOIN RevisionPlanSet rp ON r.RevisionPlan_Id = rp.Id
                                                    WHERE rp.Id = {0}
                                                    GROUP BY r.Id", revisionPlan_id).ToList();
        }
        public IS.DaldeNia.Core.Data.Revision GetByMessageId(string messageId)
        {
            // Loads no related sets.
            return DbSet.Where(x => x.MessageId == messageId).FirstOrDefault();
        }

        public IS.DaldeNia.Core.Data.Revision GetByIdNotInclude(long id)
        {
            return DbSet.Where(x => x.Id == id).Single();
        }

        public bool IsIssueRevisionOfficialPerson(long id)
        {
            // Mirrors IsIssueRevisionResult for official persons: throws on an unknown id, and is
            // true only if at least one is attached.
            var revision = this.DbSet.Include(x => x.RevisionOfficialPerson).Single(x => x.Id == id);

            return revision.RevisionOfficialPerson != null && revision.RevisionOfficialPerson.Any();

        }
    }
}
