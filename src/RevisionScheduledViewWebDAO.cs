/*
 * Adds paged variants of the scheduled-revision queries. Each method builds SQL text, appends the
 * caller's search fragment verbatim, and runs a COUNT over the whole filtered query. It then
 * fetches one page through the inherited GetPagingWithIndex, so count reflects all matches rather
 * than just the page.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

namespace IS.DaldeNia.DAL.Revision
{
    public class RevisionScheduledViewWebDAO : RevisionScheduledViewDAO
    {
        public RevisionScheduledViewWebDAO(UnitOfWorkBase context)
            : base(context)
        {

        }

        public List<RevisionScheduledView> GetWithPagging(long personNumber, int start, int limit, string sort, string search, out int count)
        {
            // {0} stays a placeholder, and personNumber is passed as its parameter to both the
            // count query and the page query.
            string query = "SELECT * FROM vwRevisionScheduled WHERE IsScheduled = 1 and PersonNumber = {0}";

            if(!string.IsNullOrWhiteSpace(search))
            {
                query = query + search;
            }

            count = _unitOfWork.ExecuteQuery<int>(string.Format("SELECT COUNT(*) FROM ({0}) t", query), personNumber).First();

            return _unitOfWork.ExecuteQuery<RevisionScheduledView>(this.GetPagingWithIndex(query, start, limit, sort), personNumber).ToList();
        }

        /// <summary>
        /// Builds the same AND chain as Search, but takes ids instead of entities and applies the
        /// date bounds to StartDate instead of OrderDate. A null StartDate passes both bounds. All
        /// values are formatted into the text, so neither query receives parameters.
        /// </summary>
        public List<RevisionScheduledView> SearchWithPagging(long? inspectorate_Id, DateTime? startDate, DateTime? endDate, long? RevisionPlan_id,
            int start, int limit, string sort, string search, out int count)
        {

            var sqlQuery = "Select * From vwRevisionScheduled";
            var sqlWhere = string.Format(" WHERE IsScheduled = {0}", 1);
            bool andRequired = true;
            if (inspectorate_Id != null)
            {
                if (andRequired)
                    sqlWhere += " AND ";
                sqlWhere += string.Format("Inspectorate_Id = {0}", inspectorate_Id);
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

            if (RevisionPlan_id != null)
            {
                if (andRequired)
                    sqlWhere += " AND ";
                sqlWhere += string.Format("RevisionPlan_Id ={0}", RevisionPlan_id);
                andRequired = true;
            }
            var query = sqlQuery + sqlWhere;
            // The search fragment is joined directly after the last condition, so it needs its own
            // leading AND or space.
            if (!string.IsNullOrWhiteSpace(search))
            {
                query = query + search;
            }

            count = _unitOfWork.ExecuteQuery<int>(string.Format("SELECT COUNT(*) FROM ({0}) t", query)).First();

            return _unitOfWork.ExecuteQuery<RevisionScheduledView>(this.GetPagingWithIndex(query, start, limit, sort)).ToList();
        }
    }
}
