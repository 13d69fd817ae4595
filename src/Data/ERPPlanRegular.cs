/*
 * Key-only entity, registered explicitly so it maps to ERPPlanRegularSet.
 */
namespace IS.DaldeNia.Core.Data
{
    public class ERPPlanRegular
    {
        public long Id { get; set; }
    }
}
