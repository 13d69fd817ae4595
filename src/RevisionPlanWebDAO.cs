/*
 * Subclass of RevisionPlanDAO that adds only a constructor passing the unit of work to its base.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.DAL.Revision.Infrastructure;
using IS.DaldeNia.Platform.DAL.Common;
using System.Data.SqlClient;

namespace IS.DaldeNia.DAL.Revision
{
    public class RevisionPlanWebDAO : RevisionPlanDAO
    {
        public RevisionPlanWebDAO(UnitOfWorkBase context)
            : base(context)
        { }
    }
}
