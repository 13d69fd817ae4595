/*
 * Entity whose RevesionResult_Id is a plain column with no mapped relationship.
 */
namespace IS.DaldeNia.Core.Data
{
    public class ERPPlanRegularViolation
    {
        public long Id { get; set; }

        public long RevesionResult_Id { get; set; }

        public int IdViolationSentERP { get; set; }
    }
}
