/*
 * Pages unscheduled revisions from vwRevisionUnscheduled, restricted to IsScheduled = 0, by person
 * number or by inspectorate and StartDate range. Each method appends the caller's search fragment
 * verbatim and counts all matching rows before fetching one page with the inherited
 * GetPagingWithIndex.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.Common;
using IS.DaldeNia.Platform.DAL.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IS.DaldeNia.DAL.Revision
{
    public class RevisionUnscheduledViewWebDAO : RevisionUnscheduledViewDAO
    {
        public RevisionUnscheduledViewWebDAO(UnitOfWorkBase context)
            : base(context)
        {

        }

        public List<RevisionUnscheduledView> GetWithPagging(long personNumber, int start, int limit, string sort, string search, out int count)
        {

            // personNumber binds to the {0} placeholder in both the count query and the page
            // query.
            string query = "SELECT * FROM vwRevisionUnscheduled WHERE IsScheduled = 0 and PersonNumber = {0}";

            if (!string.IsNullOrWhiteSpace(search))
            {
                query = query + search;
            }

            count = _unitOfWork.ExecuteQuery<int>(string.Format("SELECT COUNT(*) FROM ({0}) t", query), personNumber).First();

            return _unitOfWork.ExecuteQuery<RevisionUnscheduledView>(this.GetPagingWithIndex(query, start, limit, sort), personNumber).ToList();
        }

        /// <summary>
        /// Mirrors the scheduled search but has no plan filter. A null StartDate passes both date
        /// bounds through the IS NULL branch. Values are written into the text, so no parameters
        /// are passed.
        /// </summary>
        public List<RevisionUnscheduledView> SearchWithPagging(long? inspectorate_id, DateTime? startDate, DateTime? endDate,
            int start, int limit, string sort, string search, out int count)
        {

            var sqlQuery = "Select * From vwRevisionUnscheduled";
            var sqlWhere = string.Format(" WHERE IsScheduled = {0}", 0);
            bool andRequired = true;
            if (inspectorate_id != null)
            {
                if (andRequired)
                    sqlWhere += " AND ";
                sqlWhere += string.Format("Inspectorate_Id = {0}", inspectorate_id);
                andRequired = true;
            }

            if (startDate != null)
            {
                if (andRequired)
                    sqlWhere += " AND ";
                sqlWhere += string.Format("(ISNULL(StartDate,'19000101') >= '{0:yyyyMMdd HH:mm:ss.fff}' OR StartDate IS NULL)", startDate.StartOfDay());
                andRequired = true;
            }

            if (endDate != null)
            {
                if (andRequired)
                    sqlWhere += " AND ";
                sqlWhere += string.Format("(ISNULL(StartDate,'19000101') <= '{0:yyyyMMdd HH:mm:ss.fff}' OR StartDate IS NULL)", endDate.EndOfDay());
                andRequired = true;
            }

            var query = sqlQuery + sqlWhere;
            if (!string.IsNullOrWhiteSpace(search))
            {
                query = query + search;
            }

            // The count is taken before paging so that it covers all filtered rows, not just the
            // returned page.
            count = _unitOfWork.ExecuteQuery<int>(string.Format("SELECT COUNT(*) FROM ({0}) t", query)).First();

            return _unitOfWork.ExecuteQuery<RevisionUnscheduledView>(this.GetPagingWithIndex(query, start, limit, sort)).ToList();
        }
    }
}
