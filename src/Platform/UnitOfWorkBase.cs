using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Data.Entity;

namespace IS.DaldeNia.Platform.DAL.Common
{
    /// <summary>
    /// Unit of work over the application database: an EF6 context that also runs raw SQL with
    /// {0}-style placeholders, which EF passes as parameters.
    /// </summary>
    public abstract class UnitOfWorkBase : DbContext
    {
        protected UnitOfWorkBase(DbConnection connection, bool contextOwnsConnection)
            : base(connection, contextOwnsConnection)
        {
        }

        public IEnumerable<T> ExecuteQuery<T>(string sql, params object[] parameters)
        {
            return this.Database.SqlQuery<T>(sql, parameters);
        }

        public int ExecuteCommand(string sql, params object[] parameters)
        {
            return this.Database.ExecuteSqlCommand(sql, parameters);
        }

        /// <summary>
        /// Connection string of the admin login, read from the "Admin" connection string setting
        /// of the host's configuration file.
        /// </summary>
        public static string BuildAdminConnectionString()
        {
            return ConfigurationManager.ConnectionStrings["Admin"].ConnectionString;
        }
    }
}
