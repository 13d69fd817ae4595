using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Revision
{
    public class RevisionTypeDAO : AbstractDAO<RevisionType>
    {
        public RevisionTypeDAO(UnitOfWorkBase context)
            : base(context) { }

        /// <summary>
        /// Exact-name match on the view set: null when no type has the name, and an exception when
        /// several do.
        /// </summary>
        public RevisionType GetByName(string revisionTypeName)
        {
            return this.DbSetView.Where(x => x.Name == revisionTypeName).SingleOrDefault();
        }
    }
}
