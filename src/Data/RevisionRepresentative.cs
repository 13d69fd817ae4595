/*
 * Row keyed to a result by a plain RevisionResult_Id column.
 */
namespace IS.DaldeNia.Core.Data
{
    public class RevisionRepresentative
    {
        public long Id { get; set; }

        public long RevisionResult_Id { get; set; }
    }
}
