/*
 * Declares two count lookups, each taking a long id and returning an int count.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Revision.Interface
{
    public interface IRevisionPlanDAO 
    {
        int GetNumberlessRevisionCount(long id);
        int GetRevisionCount(long revisionPlan_Id);
    }
}
