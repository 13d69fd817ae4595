using IS.DaldeNia.Platform.DAL.Common;
using System.Data.SqlClient;

namespace IS.DaldeNia.DAL.Revision.Infrastructure
{
    /// <summary>
    /// Класс для создания sql-запросов
    /// </summary>
    public class SqlQueryCreater
    {

        /// <summary>
        /// Создаем запрос для получения субъектов с наибольшим риском
        /// </summary>
        /// <param name="inspectorate_Id">ID Инспекции</param>
        /// <param name="currentYear">Текущий год</param>
        /// <param name="parameters">Параметры запроса</param>
        public static string BuildAttractionRiskSqlQuery( long? inspectorate_Id, int currentYear, out object[] parameters)
        {
            // The order must match the placeholders: {0} is the inspectorate id, which may be
            // null, and {1} is the year.
            parameters = new object[] { inspectorate_Id, currentYear };
            return "SELECT * FROM fnGetAttractionRisk({0},{1})";
        }      
    }
}
