using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace IS.DaldeNia.Platform.DAL.Common
{
    /// <summary>
    /// Base data access object: CRUD over the unit of work's set of T.
    /// </summary>
    public abstract class AbstractDAO<T> where T : class
    {
        protected readonly UnitOfWorkBase _unitOfWork;

        protected AbstractDAO(UnitOfWorkBase unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        protected DbSet<T> DbSet
        {
            get { return _unitOfWork.Set<T>(); }
        }

        /// <summary>
        /// Read-only query: the entities it returns are not tracked.
        /// </summary>
        protected IQueryable<T> DbSetView
        {
            get { return DbSet.AsNoTracking(); }
        }

        public virtual T GetById(long id)
        {
            return DbSet.Find(id);
        }

        public virtual List<T> GetAll()
        {
            return DbSet.ToList();
        }

        /// <summary>
        /// Creates an entity and adds it to the unit of work; the next save inserts it.
        /// </summary>
        public virtual T Create()
        {
            return DbSet.Add(DbSet.Create());
        }

        public virtual void Delete(T entity)
        {
            DbSet.Remove(entity);
        }

        public void Delete(long id)
        {
            DbSet.Remove(GetById(id));
        }

        public virtual void DeleteAndCommit(long id)
        {
            Delete(GetById(id));
            _unitOfWork.SaveChanges();
        }

        public void DeleteAndCommit(T entity)
        {
            DbSet.Remove(entity);
            _unitOfWork.SaveChanges();
        }

        /// <summary>
        /// Wraps a query so that it returns one page: rows numbered by sort, then Id, and those
        /// from start + 1 to start + limit kept.
        /// </summary>
        public string GetPagingWithIndex(string query, int start, int limit, string sort)
        {
            return string.Format(
@"SELECT * FROM (SELECT ROW_NUMBER() OVER(ORDER BY {3}, Id) AS _pagenumber, t.* FROM ({0}) t) q WHERE _pagenumber BETWEEN {1} AND {2} ORDER BY {3}",
                query, start + 1, start + limit, sort);
        }
    }
}
