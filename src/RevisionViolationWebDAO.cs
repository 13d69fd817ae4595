/*
 * Deletes revision violations after detaching the administrative records that point at them.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.AdministrativeViolation;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Revision
{
    public class RevisionViolationWebDAO : RevisionViolationDAO
    {
        public RevisionViolationWebDAO(UnitOfWorkBase context)
            : base(context)
        { }

        /// <summary>
        /// Looks up the prescription and the violation linked to this revision violation and clears
        /// their RevisionViolation_Id before removing the row, so neither is left referencing it.
        /// Either lookup may return null, and that record is then skipped.
        /// </summary>
        public override void Delete(RevisionViolation entity)
        {
          var admPrescription = new AdministrativePrescriptionDAO(_unitOfWork).GetByRevisionViolation(entity.Id);
          var admViolation = new AdministrativeViolationDAO(_unitOfWork).GetByRevisionViolation(entity.Id);

          if (admPrescription != null)
            admPrescription.RevisionViolation_Id = null;
          if (admViolation != null)
            admViolation.RevisionViolation_Id = null;

          Delete(entity.Id);
        }
    }
}
