/*
 * Reads rows of vwRevisionScheduled where IsScheduled is 1 by building raw SQL text. Lookups by
 * id, person number or plan run single queries. Search assembles a WHERE clause from whichever
 * filters are non-null. Deleting goes through RevisionDAO, and Create yields no new object.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IS.DaldeNia.DAL.Revision
{
    public class RevisionScheduledViewDAO : AbstractDAO<RevisionScheduledView>
    {
        public RevisionScheduledViewDAO(UnitOfWorkBase context)
            : base(context)
        {
        }

        public override RevisionScheduledView GetById(long id)
        {
            // Single throws when the id matches no row or more than one row.
            return _unitOfWork.ExecuteQuery<RevisionScheduledView>("SELECT * FROM vwRevisionScheduled WHERE Id={0}", id).Single();
        }

        public override RevisionScheduledView Create()
        {
            // No view instance is created; callers receive null.
            return null;
        }

        public override void DeleteAndCommit(long id)
        {
            // The view is read-only, so deletion goes through RevisionDAO on the same unit of
            // work.
            new RevisionDAO(this._unitOfWork).DeleteAndCommit(id);
        }

        public List<RevisionScheduledView> Get(long personNumber)
        {
            return _unitOfWork.ExecuteQuery<RevisionScheduledView>("SELECT * FROM vwRevisionScheduled WHERE IsScheduled = 1 and PersonNumber = {0}", personNumber).ToList();
        }

        /// <summary>
        /// plan_id is formatted straight into the text, so no parameters are passed. The left joins
        /// keep revisions that have no result or violation, with null document columns. A revision
        /// with several violations or documents yields one row per combination.
        /// </summary>
        public List<RevisionScheduledView> PrintPlan(long plan_id)
        {

            var query = string.Format(
            @"
            SELECT
	            ad.ResolutionSerie,		
	            ad.ResolutionNumber,	
	            ad.ActivateDate,		
	            av.ProtocolSerie,		
	            av.ProtocolNumber,		
	            ap.PrescriptionSerie,	
	            ap.PrescriptionNumber,	
	            vw.*
            FROM
	            vwRevisionScheduled	vw
	            LEFT JOIN RevisionResultSet rr on rr.Revision_Id = vw.Id
	            LEFT JOIN RevisionViolationSet rv on rv.RevisionResult_Id = rr.Id
	            LEFT JOIN OperationSet_AdministrativePrescription ap on ap.RevisionViolation_Id = rv.Id
	            LEFT JOIN OperationSet_AdministrativeViolation av on av.RevisionViolation_Id = rv.Id
	            LEFT JOIN AdministrationViolationDecisionSet ad on ad.AdministrativeViolation_Id = av.Id
            WHERE 
	            IsScheduled = 1 and RevisionPlan_Id = {0}", plan_id);

            return _unitOfWork.ExecuteQuery<RevisionScheduledView>(query)
               .ToList();
        }

        /// <summary>
        /// Each non-null argument adds an AND condition to the base IsScheduled = 1 clause;
        /// andRequired is always true here, so every added filter is prefixed by AND. The date
        /// filters compare OrderDate as yyyyMMdd text, which SQL Server reads the same way under
        /// any language setting. Rows whose OrderDate is null pass both date bounds through the OR
        /// OrderDate IS NULL branch.
        /// </summary>
        public List<RevisionScheduledView> Search(
            Inspectorate inspectorate, DateTime? startDate, DateTime? endDate, Core.Data.RevisionPlan RevisionPlan)
        {

            var sqlQuery = "Select * From vwRevisionScheduled";
            var sqlWhere = string.Format(" WHERE IsScheduled = {0}", 1);
            bool andRequired = true;
            if (inspectorate != null)
            {
                if (andRequired)
                    sqlWhere += " AND ";
                sqlWhere += string.Format("Inspectorate_Id = {0}", inspectorate.Id);
                andRequired = true;
            }

            if (startDate != null)
            {
                if (andRequired)
                    sqlWhere += " AND ";
                sqlWhere += string.Format("(ISNULL(OrderDate,'19000101') >= '{0:yyyyMMdd HH:mm:ss.fff}' OR OrderDate IS NULL)", startDate.StartOfDay());
                andRequired = true;
            }

            if (endDate != null)
            {
                if (andRequired)
                    sqlWhere += " AND ";
                sqlWhere += string.Format("(ISNULL(OrderDate,'19000101') <= '{0:yyyyMMdd HH:mm:ss.fff}' OR OrderDate IS NULL)", endDate.EndOfDay());
                andRequired = true;
            }

            if (RevisionPlan != null)
            {
                if (andRequired)
                    sqlWhere += " AND ";
                sqlWhere += string.Format("RevisionPlan_Id ={0}", RevisionPlan.Id);
                andRequired = true;
            }

            return _unitOfWork.ExecuteQuery<RevisionScheduledView>(sqlQuery + sqlWhere)
                .ToList();
        }

        public override List<RevisionScheduledView> GetAll()
        {
            // Here the IsScheduled value is passed as a parameter instead of being written into
            // the text.
            return _unitOfWork.ExecuteQuery<RevisionScheduledView>("SELECT * FROM vwRevisionScheduled WHERE IsScheduled = {0}", true)
                .ToList();
        }
    }
}
