/*
 * Data access for RevisionOfficialPersonType records, relying entirely on AbstractDAO over the
 * supplied unit of work.
 */
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common;
using CodeFirstCore = IS.DaldeNia.Core.Data;

namespace IS.DaldeNia.DAL.Revision
{
    public class RevisionOfficialPersonTypeDAO : AbstractDAO<CodeFirstCore.RevisionOfficialPersonType>
    {
        public RevisionOfficialPersonTypeDAO(UnitOfWork unitOfWork) : base(unitOfWork){ }
    }
}
