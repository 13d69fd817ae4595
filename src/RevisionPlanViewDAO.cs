/*
 * Exposes the vwRevisionPlan view as a register with a fixed Russian name and Year as its sort
 * column, plus a raw SQL read that can filter to one inspectorate. Deletion goes through
 * RevisionPlanDAO built on the same unit of work.
 */
using IS.DaldeNia.Platform.DAL.Common;
using System.Collections.Generic;
using System.Linq;
using CodeFirstCore = IS.DaldeNia.Core.Data;
using PlatformCore = IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.DAL.Revision
{
    public class RevisionPlanViewDAO: AbstractRegisterDAO<CodeFirstCore.RevisionPlanView>
    {
        public RevisionPlanViewDAO(UnitOfWorkBase context) : base(context) { }

        /// <summary>
        /// Hands the delete to RevisionPlanDAO sharing this register's unit of work, as the
        /// register's rows come from a view.
        /// </summary>
        public override void DeleteAndCommit(long id)
        {
            new RevisionPlanDAO(base._unitOfWork).DeleteAndCommit(id);
        }

        protected override string registerName
        {
            get { return "Реестр планов проверок"; }
        }

        protected override string viewName
        {
            get { return "vwRevisionPlan"; }
        }

        protected override string orderBy
        {
            get { return "Year"; }
        }

        public List<CodeFirstCore.RevisionPlanView> GetRevisionPlans(PlatformCore.Inspectorate inspectorate)
        {
            string sql = $"Select * From {viewName}";
            // The clause starts as a bare keyword and gains a condition only for a non-null
            // inspectorate.
            string where = " WHERE ";
            if (inspectorate != null)
            {
                where += string.Format("Inspectorate_Id = {0}", inspectorate.Id);
            }

            // Cleared when no condition was added, so a null inspectorate returns every row of the
            // view.
            if (where == " WHERE ")
            {
                where = "";
            }

            // This query has no ORDER BY, unlike the register's Year ordering, so row order is
            // whatever the database returns.
            return _unitOfWork.ExecuteQuery<CodeFirstCore.RevisionPlanView>(
                string.Format("{0}{1}", sql, where)).ToList();
        }
    }
}
