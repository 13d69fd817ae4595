/*
 * Declares an empty class whose only member is a parameterless constructor; it holds no state and
 * runs no queries.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Common;

namespace IS.DaldeNia.DAL.Revision
{
    public class RevisionViewDAO
    {
        public RevisionViewDAO()
        {
        }
    }
}
