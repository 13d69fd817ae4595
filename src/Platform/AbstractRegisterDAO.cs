/*
 * Replaces the view register's GetAll with an ordered read of every row through raw SQL, whose
 * results EF does not track.
 */
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.Platform.DAL.Common.DAL.Abstract;

namespace IS.DaldeNia.Platform.DAL.Common
{
    /// <summary>
    /// Named register over a database view, listed in orderBy order.
    /// </summary>
    public abstract class AbstractRegisterDAO<T> : AbstractViewRegisterDAO<T> where T : class
    {
        protected AbstractRegisterDAO(UnitOfWorkBase unitOfWork) : base(unitOfWork) { }

        protected abstract string registerName { get; }

        protected abstract string orderBy { get; }

        public override List<T> GetAll()
        {
            // orderBy is pasted into the SQL as text, for example "StartDate DESC, Id", so it must
            // be a valid ORDER BY list for viewName.
            return _unitOfWork.ExecuteQuery<T>($"SELECT * FROM {viewName} ORDER BY {orderBy}").ToList();
        }
    }
}
