/*
 * Data access for legislative acts (RevisionLaw). The class declares only a constructor that hands
 * the unit of work to AbstractDAO, so every query comes from that base.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.DAL.Revision.Interface;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Revision
{
    /// <summary>
    /// Работа с законодательными актами
    /// </summary>
    public class RevisionLawDAO : AbstractDAO<RevisionLaw>
    {
        #region Constructors

        public RevisionLawDAO(UnitOfWorkBase context)
            : base(context)
        {
        }

        #endregion
    }

}
