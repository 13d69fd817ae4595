/*
 * Pages and counts the rows returned by the fnGetAttractionRisk table function for an inspectorate
 * and year. SqlQueryCreater supplies the base call text with {0} and {1} placeholders plus a
 * matching parameters array, and each method wraps that text in an outer SQL statement while
 * passing the same array to ExecuteQuery. Because the base text is passed to string.Format only as
 * an argument, its placeholders survive the wrapping unchanged. Each paged method runs a COUNT
 * query first, then the page query.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.DAL.Revision.Infrastructure;
using IS.DaldeNia.Platform.DAL.Common;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace IS.DaldeNia.DAL.Revision
{
    public class RevisionPlanViewWebDAO : RevisionPlanViewDAO
    {
        public RevisionPlanViewWebDAO(UnitOfWorkBase context)
            : base(context)
        { }

        /// <summary>
        /// Uses Current.Inspectorate_Id and the current calendar year, appends search verbatim
        /// after the function call, counts the full result, then pages it through the inherited
        /// GetPagingWithIndex.
        /// </summary>
        public List<PersonAtRiskSelectionView> GetPersonAtRiskPagging(int start, int limit, string sort, string search, out int count)
        {
            object[] parameters;
            string query = SqlQueryCreater.BuildAttractionRiskSqlQuery(Current.Inspectorate_Id, DateTime.Today.Year, out parameters);
            if (!string.IsNullOrWhiteSpace(search))
            {
                query = query + search;
            }
            count = _unitOfWork.ExecuteQuery<int>(string.Format("SELECT COUNT(*) FROM ({0}) t", query), parameters).First();

            return _unitOfWork.ExecuteQuery<PersonAtRiskSelectionView>(this.GetPagingWithIndex(query, start, limit, sort), parameters).ToList();
        }


        /// <summary>
        /// Returns only the Attraction_Id column of every function row, with no search, sorting or
        /// paging.
        /// </summary>
        public List<long> GetAllIDPersonAtRisk(long? inspectorate_Id, int currentYear)
        {
            object[] parameters;
            string query = SqlQueryCreater.BuildAttractionRiskSqlQuery(inspectorate_Id, currentYear, out parameters);         

            return _unitOfWork.ExecuteQuery<long>(string.Format("SELECT t.Attraction_Id FROM ({0}) t", query), parameters).ToList();
        } 

        /// <summary>
        /// Builds the page SQL through GetQueryByPaging, which also sets count, then runs that SQL
        /// with the same parameters.
        /// </summary>
        public List<PersonAtRiskSelectionView> GetPersonAtRiskPagging(int start, int limit, string sort, long? inspectorate_Id, int currentYear, string search, ref int count, List<long> selectedItemsId)
        {
            object[] parameters;
            string query = SqlQueryCreater.BuildAttractionRiskSqlQuery(inspectorate_Id, currentYear, out parameters);

            if (string.IsNullOrWhiteSpace(sort))
            {
                // ROW_NUMBER needs an ORDER BY expression, so an empty sort falls back to the
                // inherited orderBy value.
                sort = orderBy;
            }
            return _unitOfWork.ExecuteQuery<PersonAtRiskSelectionView>(this.GetQueryByPaging(query, start, limit, sort, search, out count, parameters, selectedItemsId), parameters).ToList();
        }     

        /// <summary>
        /// Runs the count query itself and returns page SQL for the caller to execute. search is
        /// placed after WHERE 1 = 1, so it may be empty or a fragment that continues the condition.
        /// Rows start + 1 through start + limit are kept; for example, start 20 and limit 10 gives
        /// rows 21 to 30. Id follows sort in ROW_NUMBER to break ties so that pages stay stable.
        /// </summary>
        public string GetQueryByPaging(string query, int start, int limit, string sort, string search, out int count, object[] parameters, List<long> selectedItemsId)
        {
            // The IsChecked branch is taken only for a non-empty list, because an empty IN () list
            // is not valid SQL.
            if (selectedItemsId != null && selectedItemsId.Count > 0)
            {
                // For example, ids 5 and 9 become "5,9" for the IN list.
                string ids = string.Join(",", selectedItemsId);
                string checkedCountQuery = string.Format(
@"SELECT COUNT(*) FROM (SELECT CAST(CASE WHEN ar.Attraction_Id IN ({1}) THEN 1 ELSE 0 END AS BIT) AS IsChecked, ar.* from ({0}) ar) t WHERE 1 = 1 {2}", query, ids, search);
                count = _unitOfWork.ExecuteQuery<int>(checkedCountQuery, parameters).First();

                // Adds an IsChecked bit column that is 1 when Attraction_Id is among the selected
                // ids. The count above covers the same filtered rows, since IsChecked does not
                // filter them. The outer ORDER BY restores the sort order within the page.
                return string.Format(
@"SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {3}, Id) AS _pagenumber, t.* FROM (SELECT CAST(CASE WHEN ar.Attraction_Id IN ({5}) THEN 1 ELSE 0 END AS BIT) AS IsChecked, ar.* FROM ({0}) ar) t WHERE 1 = 1 {4}) q WHERE _pagenumber BETWEEN {1} AND {2} ORDER BY {3}",
                    query, start + 1, start + limit, sort, search, ids);

            }
            string countQuery = string.Format("SELECT COUNT(*) FROM ({0}) t WHERE 1 = 1 {1}", query, search);
            count = _unitOfWork.ExecuteQuery<int>(countQuery, parameters).First();

            return string.Format(
@"SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {3}, Id) AS _pagenumber, t.* FROM ({0}) t WHERE 1 = 1 {4}) q WHERE _pagenumber BETWEEN {1} AND {2} ORDER BY {3}",
                    query, start + 1, start + limit, sort, search);
        }
    }
}
