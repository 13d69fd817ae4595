/*
 * Data access for RevisionNotificationType rows, adding two lookups to AbstractDAO: one row by
 * exact name, and all rows flagged active. Both read from DbSetView.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Revision.Interface;
using IS.DaldeNia.Platform.DAL.Common;
using System.Linq;
using System.Collections.Generic;
using IS.DaldeNia.DAL.Common;

namespace IS.DaldeNia.DAL.Revision
{ 
	public class RevisionNotificationTypeDAO : AbstractDAO<RevisionNotificationType>
	{
		#region Constructors

		public RevisionNotificationTypeDAO(UnitOfWorkBase context)
			: base(context)
		{
		}

		#endregion

        public RevisionNotificationType GetByName(string revisionNotificationTypeName)
        {
            // SingleOrDefault returns null when no name matches and throws when two rows share the
            // name.
            return DbSetView.Where(x => x.Name == revisionNotificationTypeName).SingleOrDefault();
        }

        public List<RevisionNotificationType> GetActiveNotificationTypes()
        {
            // Returns an empty list, not null, when no type has IsActive set.
            return DbSetView.Where(x => x.IsActive).ToList();
        }
	}		

}
