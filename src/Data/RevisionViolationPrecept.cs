/*
 * Row keyed to a violation by a plain RevisionViolation_Id column.
 */
namespace IS.DaldeNia.Core.Data
{
    public class RevisionViolationPrecept
    {
        public long Id { get; set; }

        public long RevisionViolation_Id { get; set; }
    }
}
