/*
 * Serves unscheduled revisions from the vwRevisionUnscheduled view with raw SQL through the shared
 * unit of work rather than the entity set. Reads filter on IsScheduled being zero or false. Search
 * builds its WHERE clause piece by piece, with numbered placeholders matched to a parameter list.
 * Create yields no object, and deletion is handed to RevisionDAO on the same unit of work, so it
 * removes the underlying revision.
 */
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using System;

namespace IS.DaldeNia.DAL.Revision
{
    public class RevisionUnscheduledViewDAO : AbstractDAO<RevisionUnscheduledView>
    {
        public RevisionUnscheduledViewDAO(UnitOfWorkBase context)
            : base(context)
        {
        }

        public override RevisionUnscheduledView GetById(long id)
        {
            // Single throws when the view has no row, or more than one, for this id.
            return _unitOfWork.ExecuteQuery<RevisionUnscheduledView>("SELECT * FROM vwRevisionUnscheduled WHERE Id={0}", id)
                .Single();
        }


        public override RevisionUnscheduledView Create()
        {
            // Returns null instead of a new view row, so callers must handle null.
            return null;
        }


        public override void DeleteAndCommit(long id)
        {
            new RevisionDAO(this._unitOfWork).DeleteAndCommit(id);
        }

        public List<RevisionUnscheduledView> Get(long personNumber)
        {
            return _unitOfWork.ExecuteQuery<RevisionUnscheduledView>("SELECT * FROM vwRevisionUnscheduled WHERE IsScheduled = 0 and PersonNumber = {0}", personNumber).ToList();
        }

        public List<RevisionUnscheduledView> Search(Inspectorate inspectorate, DateTime? startDate, DateTime? endDate)
        {
            var sqlQuery = @"Select * From vwRevisionUnscheduled";
            var sqlWhere = String.Format(" WHERE IsScheduled = {0}", 0);
            var parameters = new List<object>();

            // Starts true because the WHERE already holds the IsScheduled condition, so every
            // added filter is joined with AND.
            var hasPrevCondition = true;
            if (inspectorate != null)
            {
                if (hasPrevCondition)
                {
                    sqlWhere += " AND ";
                }
                // Doubled braces emit a literal placeholder whose index is the parameter's
                // position in the list; with only an inspectorate and an end date, the
                // inspectorate id binds to {0} and the end date to {1}.
                sqlWhere += String.Format("Inspectorate_Id = {{{0}}}", parameters.Count);
                parameters.Add(inspectorate.Id);
                hasPrevCondition = true;
            }

            if (startDate.HasValue)
            {
                if (hasPrevCondition)
                {
                    sqlWhere += " AND ";
                }
                // Rows with no StartDate pass this filter and the one below; the given date is
                // passed through DateHelper.StartOfDay before binding.
                sqlWhere += String.Format("(ISNULL(StartDate,'19000101') >= {{{0}}} OR StartDate IS NULL)", parameters.Count);
                parameters.Add(DateHelper.StartOfDay(startDate));
                hasPrevCondition = true;
            }
            if (endDate.HasValue)
            {
                if (hasPrevCondition)
                {
                    sqlWhere += " AND ";
                }
                sqlWhere += String.Format("(ISNULL(StartDate,'19000101') <= {{{0}}} OR StartDate IS NULL)", parameters.Count);
                // The upper bound is passed through DateHelper.EndOfDay instead.
                parameters.Add(DateHelper.EndOfDay(endDate));
                hasPrevCondition = true;
            }

            return _unitOfWork.ExecuteQuery<RevisionUnscheduledView>(sqlQuery + sqlWhere, parameters.ToArray()).ToList();
        }
        public override List<RevisionUnscheduledView> GetAll()
        {
            return _unitOfWork.ExecuteQuery<RevisionUnscheduledView>("SELECT * FROM vwRevisionUnscheduled WHERE IsScheduled = {0}", false).ToList();
        }
    }
}
