using System.Collections.Generic;
using System.Linq;

namespace IS.DaldeNia.Platform.DAL.Common.DAL.Abstract
{
    /// <summary>
    /// Read-only register over a database view, read through raw SQL.
    /// </summary>
    public abstract class AbstractViewRegisterDAO<T> : AbstractDAO<T> where T : class
    {
        protected AbstractViewRegisterDAO(UnitOfWorkBase unitOfWork) : base(unitOfWork) { }

        protected abstract string viewName { get; }

        public override List<T> GetAll()
        {
            return _unitOfWork.ExecuteQuery<T>($"SELECT * FROM {viewName}").ToList();
        }
    }
}
