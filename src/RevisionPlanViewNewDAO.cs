/*
 * Gives a grid read access to revision plans through the database view named by viewName, with the
 * querying done by AbstractViewRegisterDAO. The class adds only the constructor and the view name.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Revision;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Common.ServicesStructures;
using IS.DaldeNia.Platform.DAL.Common.Criteria;

using IS.DaldeNia.Platform.DAL.Common.DAL.Abstract;
using IS.DaldeNia.DAL.Common;

namespace IS.DaldeNia.DAL.Revision
{
    /// <summary>
    /// Class for work (Grid) View RevisionPlan
    /// </summary>
    public class RevisionPlanViewNewDAO : AbstractViewRegisterDAO<RevisionPlanView>
    {
        #region Constructors
        public RevisionPlanViewNewDAO(UnitOfWorkBase unitOfWork)
            : base(unitOfWork) { }

        protected override string viewName
        {
            // The view name the base register DAO reads from; it must match a view in the
            // database.
            get { return "vwRevisionPlan"; }
        }
        #endregion
    }
}
