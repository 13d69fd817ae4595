// Part of the SQL Server stand-in: rewrites the T-SQL that SQLite lacks before a command runs, and
// makes each data reader name its columns as SqlClient does.
using System.Data.Common;
using System.Data.Entity.Infrastructure.Interception;
using System.Text.RegularExpressions;

namespace IS.DaldeNia.StandIn
{
    internal class TSqlAdaptations : DbCommandInterceptor
    {
        private static readonly Regex IsNull = new Regex(@"\bISNULL\(", RegexOptions.IgnoreCase);

        // SQLite has no table-valued functions: the call becomes the subquery that the function
        // returns (schema.sql holds its table).
        private static readonly Regex AttractionRisk = new Regex(@"fnGetAttractionRisk\(([^,]+),([^)]+)\)");

        private static void Adapt(DbCommand command)
        {
            var text = IsNull.Replace(command.CommandText, "IFNULL(");
            command.CommandText = AttractionRisk.Replace(text,
                "(SELECT Id, Attraction_Id, Year FROM AttractionRiskSet WHERE Inspectorate_Id = $1 AND Year = $2)");
        }

        public override void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
        {
            Adapt(command);
        }

        public override void ReaderExecuted(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
        {
            if (interceptionContext.Result != null)
            {
                interceptionContext.Result = new SqlClientReader(interceptionContext.Result);
            }
        }

        public override void ScalarExecuting(DbCommand command, DbCommandInterceptionContext<object> interceptionContext)
        {
            Adapt(command);
        }

        public override void NonQueryExecuting(DbCommand command, DbCommandInterceptionContext<int> interceptionContext)
        {
            Adapt(command);
        }
    }
}
