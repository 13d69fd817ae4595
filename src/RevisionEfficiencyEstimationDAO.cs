/*
 * Supplies efficiency-estimation rows for one inspectorate, or the rows with no inspectorate when
 * none is given. GetAll merges stored rows with freshly generated header rows, orders them by
 * their dotted Index and fills derived fields through LoadEstimateFields. GetByIndex fetches or
 * creates a single row and adds a created one to the DbSet without saving it. The accountable
 * total comes from a scalar SQL function called on its own admin connection, outside the unit of
 * work.
 */
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.SqlClient;
using System.Data;
using CodeFirstCore = IS.DaldeNia.Core.Data;
using PlatformCore = IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.DAL.Revision
{
    public class RevisionEfficiencyEstimationDAO : AbstractDAO<CodeFirstCore.RevisionEfficiencyEstimation>
    {

        public RevisionEfficiencyEstimationDAO(UnitOfWork unitOfWork) : base(unitOfWork) { }



        public List<CodeFirstCore.RevisionEfficiencyEstimation> GetAll(PlatformCore.Inspectorate inspectorate, PlatformCore.Inspectorate regionInspectorate = null)
        {
            var inspectorateId = inspectorate?.Id;

            // A null inspectorate selects only rows with a null Inspectorate_Id; otherwise only
            // that inspectorate's rows are returned.
            var resultEstimations = DbSet
                                .Where(x => x.Inspectorate_Id == inspectorateId || (inspectorateId == null && x.Inspectorate_Id == null))
                                .ToList();

            var headers = GenerateHeaders();

            // Headers are appended before sorting so each one lands among the stored rows by its
            // Index.
            resultEstimations = resultEstimations.Concat(headers).ToList();
            resultEstimations = SortByIndex(resultEstimations);
            for (int i = 0; i < resultEstimations.Count; i++)
            {
                var estimation = resultEstimations.ElementAt(i);
                estimation = CodeFirstCore.RevisionEfficiencyEstimation.LoadEstimateFields(estimation);
                // Header rows get no Source; other rows get one when their own or the region
                // inspectorate has a name, and the row's own inspectorate name wins.
                if (!estimation.IsHeader && (!string.IsNullOrEmpty(estimation.Inspectorate?.Name) || (!string.IsNullOrEmpty(regionInspectorate?.Name))))
                {
                    // The fixed prefix is followed by the name with the word "Инспекция" removed,
                    // so "Инспекция X" adds " X" after the prefix.
                    estimation.Source = "Статистические данные инспекции " + (estimation.Inspectorate?.Name ?? regionInspectorate?.Name).Replace("Инспекция", string.Empty);
                }
            }
            return resultEstimations;
        }

        /// <summary>
        /// Builds one header row per entry of HeadersIndexes, in that order; the rows are not added
        /// to the DbSet.
        /// </summary>
        public List<CodeFirstCore.RevisionEfficiencyEstimation> GenerateHeaders()
        {
            List<CodeFirstCore.RevisionEfficiencyEstimation> headers = new List<CodeFirstCore.RevisionEfficiencyEstimation>();
            foreach (var index in CodeFirstCore.RevisionEfficiencyEstimation.HeadersIndexes)
            {
                headers.Add(CodeFirstCore.RevisionEfficiencyEstimation.CreateHeadingByIndex(index));
            }
            return headers;
        }

        public CodeFirstCore.RevisionEfficiencyEstimation GetByIndex(string index, PlatformCore.Inspectorate inspectorate)
        {
           
            var inspectorateId = inspectorate?.Id;
            var result = DbSet.Where(x => (x.Inspectorate_Id == inspectorateId || (inspectorateId == null && x.Inspectorate_Id == null)) && x.Index.Equals(index)).FirstOrDefault();
            // A row missing for this index and inspectorate is created and added to the DbSet, so
            // a later save on the unit of work would insert it.
            if (result == null)
            {
                result = CodeFirstCore.RevisionEfficiencyEstimation.CreateEstimateByIndex(index);
                DbSet.Add(result);
            }
            result = CodeFirstCore.RevisionEfficiencyEstimation.LoadEstimateFields(result);
            // Set after loading so a created row belongs to the requested inspectorate, or to none
            // when it is null.
            result.Inspectorate_Id = inspectorateId;
            return result;
        }

        /// <summary>
        /// Calls fnGetInspectorateAccountableTotal on a new connection from
        /// BuildAdminConnectionString and passes DBNull when the inspectorate is null.
        /// </summary>
        public long GetInspectorateAccountableTotal(PlatformCore.Inspectorate inspectorate)
        {
            using (SqlConnection connection = new SqlConnection(UnitOfWorkBase.BuildAdminConnectionString()))
            {
                connection.Open();
                SqlCommand command = new SqlCommand(
                                                    "SELECT [dbo].[fnGetInspectorateAccountableTotal](@inspectorateId)",
                                                    connection);
                SqlParameter inspectorateParam = new SqlParameter("@inspectorateId", SqlDbType.BigInt);
                inspectorateParam.Value = inspectorate == null ? DBNull.Value : (object)inspectorate.Id;
                command.Parameters.Add(inspectorateParam);
                // A timeout of 0 lets the command run with no time limit.
                command.CommandTimeout = 0;
                // The cast requires the function to return a non-null bigint.
                var result = (long)command.ExecuteScalar();
                connection.Close();
                return result;
            }
        }

        /// <summary>
        /// Orders rows by Index split on dots and compared level by level as numbers, so "2" sorts
        /// before "10" and "1.2" before "1.10".
        /// </summary>
        private List<CodeFirstCore.RevisionEfficiencyEstimation> SortByIndex(List<CodeFirstCore.RevisionEfficiencyEstimation> estimations)
        {
            var sortCollection = new List<KeyValuePair<CodeFirstCore.RevisionEfficiencyEstimation, string[]>>();
            // Every row, headers included, needs a non-null Index, since it is split here.
            estimations.ForEach(x => sortCollection.Add(new KeyValuePair<CodeFirstCore.RevisionEfficiencyEstimation, string[]>(x, x.Index.Split('.'))));
            sortCollection.Sort(delegate (KeyValuePair<CodeFirstCore.RevisionEfficiencyEstimation, string[]> a, KeyValuePair<CodeFirstCore.RevisionEfficiencyEstimation, string[]> b)
            {
                int maxLength = a.Value.Length;
                maxLength = maxLength >= b.Value.Length ? maxLength : b.Value.Length;
                for (int i = 0; i < maxLength; i++)
                {
                    // The previous segments are also compared as strings, which decides only when
                    // they were equal as numbers but differ as text or were not numeric.
                    var prefixA = String.Join(".", a.Value.Take(i));
                    var prefixB = String.Join(".", b.Value.Take(i));
                    var prefixCompare = prefixA.CompareTo(prefixB);
                    if (prefixCompare != 0)
                    {
                        return prefixCompare;
                    }
                    // A missing segment counts as "0", so "1" sorts before "1.1" and compares
                    // equal to "1.0".
                    string indexA = a.Value.ElementAtOrDefault(i) ?? "0";
                    string indexB = b.Value.ElementAtOrDefault(i) ?? "0";
                    int integerA;
                    int integerB;
                    int indexCompare = 0;
                    // If either segment is not an integer, this level counts as equal and the next
                    // one decides; List.Sort is unstable, so rows comparing equal keep no fixed
                    // order.
                    if (int.TryParse(indexA, out integerA) && int.TryParse(indexB, out integerB))
                    {
                        indexCompare = integerA.CompareTo(integerB);
                    }
                    if (indexCompare != 0)
                    {
                        return indexCompare;
                    }
                }
                return 0;
            });

            return sortCollection.Select(x => x.Key).ToList();
        }
    }
}
