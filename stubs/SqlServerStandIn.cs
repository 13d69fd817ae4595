// Stand-in for the application's SQL Server database: a fresh in-memory SQLite database with the
// schema of schema.sql, reached through EF6's SQLite provider, and the T-SQL adaptations applied
// to every command that the unit of work runs.
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.IO;
using IS.DaldeNia.DAL.Common;

namespace IS.DaldeNia.StandIn
{
    public static class SqlServerStandIn
    {
        private static readonly string Schema;

        static SqlServerStandIn()
        {
            DbConfiguration.SetConfiguration(new StandInConfiguration());
            using (var reader = new StreamReader(typeof(SqlServerStandIn).Assembly.GetManifestResourceStream("schema.sql")))
            {
                Schema = reader.ReadToEnd();
            }
        }

        /// <summary>
        /// A unit of work over a new, empty database; disposing it drops the database.
        /// </summary>
        public static UnitOfWork Open()
        {
            // Dates are written and read in the text form of the T-SQL literals that the DAOs build.
            var connection = new SQLiteConnection("Data Source=:memory:;DateTimeFormatString=yyyyMMdd HH:mm:ss.fff");
            connection.Open();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = Schema;
                command.ExecuteNonQuery();
            }
            return new UnitOfWork(connection);
        }

        private class StandInConfiguration : DbConfiguration
        {
            public StandInConfiguration()
            {
                SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
                SetProviderServices("System.Data.SQLite", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
                AddInterceptor(new TSqlAdaptations());
            }
        }
    }
}
