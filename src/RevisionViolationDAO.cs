/*
 * Stores violations recorded in revision results and issues their numbers. Reads load the parent
 * result. Deleting first detaches any administrative prescription or violation that points at the
 * violation, then commits. Numbering scans existing numbers for the current region and
 * inspectorate codes and returns one past the largest match.
 */
namespace IS.DaldeNia.DAL.Revision
{
    using IS.DaldeNia.DAL.AdministrativeViolation;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using IS.DaldeNia.Core.Data;
    using System.Text.RegularExpressions;
    using IS.DaldeNia.Platform.Core.Data;
    using IS.DaldeNia.Platform.DAL.Common;
    using System.Data.Entity;

    public class RevisionViolationDAO : AbstractDAO<RevisionViolation>
    {
        public RevisionViolationDAO(UnitOfWorkBase context): base(context)
        {
        }

        public override RevisionViolation GetById(long id)
        {
            return this.DbSet.Include(x => x.RevisionResult).Where(x => x.Id == id).Single();
        }
        
        public List<RevisionViolation> Get(long revisionResult_id)
        {
            return this.DbSetView.Include(x => x.RevisionResult).Where(x => x.RevisionResult.Id == revisionResult_id).ToList();
        }

        public override void Delete(RevisionViolation entity)
        {
            var prescription = new AdministrativePrescriptionDAO(this._unitOfWork).GetByRevisionViolation(entity.Id);
            var violation = new AdministrativeViolationDAO(this._unitOfWork).GetByRevisionViolation(entity.Id);

            // The links are cleared on records loaded through the same unit of work before the
            // delete is committed.
            if (prescription != null)
            {
                prescription.RevisionViolation_Id = null;
            }
            if (violation != null)
            {
                violation.RevisionViolation_Id = null;
            }

            base.DeleteAndCommit(entity);
        }

        public long? GetNextNumber(long? maxNumber = null)
        {         
            // When maxNumber is given, only numbers above it are considered.
            var numbers = this.DbSet
                .Where(x => x.Number != null && (maxNumber == null || x.Number > maxNumber))
                .Select(x => x.Number).ToList();

            // Accepts numbers that start with the region code, then up to two digits followed by
            // the inspectorate code, then eight digits; the end is not anchored.
            var pattern = new Regex("^(" + Current.RegionCode + ")(\\d?\\d?" + Current.InspectorateCode + ")\\d{8}");

            var matchingNumbers = new List<long>();
            foreach (var number in numbers)
            {
                if (pattern.IsMatch(number.ToString()))
                {
                    matchingNumbers.Add(number.Value);
                }
            }
            
            // Without a match, a first number is built from the region code, the inspectorate code
            // padded to three digits, and 00000001; region code 12 with inspectorate code 5 gives
            // 1200500000001.
            var nextNumber = matchingNumbers.Count > 0 ? matchingNumbers.Max() + 1 : long.Parse(Current.RegionCode + Current.InspectorateCode.ToString().PadLeft(3, '0') + "00000001");

            // A null maxNumber compares false, so the candidate is returned; otherwise, with
            // maxNumber 1200500000005 and no higher match, the candidate 1200500000001 is not
            // above it, and 1200500000006 is returned.
            if (maxNumber >= nextNumber) return maxNumber == null ? null : maxNumber + 1;

            return nextNumber;
        }
    }
}
