/*
 * Data access for ERPPlanRegularViolation records, adding one lookup by revision result and
 * violation number.
 */
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common;
using System.Linq;
using CodeFirstCore = IS.DaldeNia.Core.Data;

namespace IS.DaldeNia.DAL.Revision
{
    public class ERPPlanRegularViolationDAO : AbstractDAO<CodeFirstCore.ERPPlanRegularViolation>
    {
        public ERPPlanRegularViolationDAO(UnitOfWork unitOfWork) : base(unitOfWork) { }

        public CodeFirstCore.ERPPlanRegularViolation GetByIdRevisionAndNumberViolation(long id, int idViolation)
        {
            // Gives null when nothing matches; with several matches no ordering decides which one
            // is returned.
            return DbSet.Where(x => x.RevesionResult_Id == id && x.IdViolationSentERP == idViolation).FirstOrDefault();
        }
    }
}
