/*
 * Data access for ERPPlanRegular records, relying entirely on AbstractDAO over the supplied unit
 * of work.
 */
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common;
using CodeFirstCore = IS.DaldeNia.Core.Data;

namespace IS.DaldeNia.DAL.Revision
{
    public class ERPPlanRegularDAO : AbstractDAO<CodeFirstCore.ERPPlanRegular>
    {
        public ERPPlanRegularDAO(UnitOfWork unitOfWork) : base(unitOfWork) {}
    }
}
