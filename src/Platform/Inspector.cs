/*
 * Inspector whose optional Inspectorate link is mapped on the Inspectorate_Id key.
 */
namespace IS.DaldeNia.Platform.Core.Data
{
    public class Inspector
    {
        public long Id { get; set; }

        public long? Inspectorate_Id { get; set; }

        public virtual Inspectorate Inspectorate { get; set; }
    }
}
