/*
 * Finds the prescription row of one revision violation through the base's tracked set. Rows whose
 * RevisionViolation_Id is null never match.
 */
using System.Linq;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public class AdministrativePrescriptionDAO : AbstractDAO<Core.Data.AdministrativePrescription>
    {
        public AdministrativePrescriptionDAO(UnitOfWorkBase context) : base(context) { }

        /// <summary>
        /// The prescription issued for the violation, or null.
        /// </summary>
        public Core.Data.AdministrativePrescription GetByRevisionViolation(long revisionViolation_Id)
        {
            // With no ordering, the database decides which row comes back when several match.
            return DbSet.Where(x => x.RevisionViolation_Id == revisionViolation_Id).FirstOrDefault();
        }
    }
}
