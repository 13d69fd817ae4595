/*
 * Data access for RevisionReason rows, adding one lookup to AbstractDAO: all reasons attached to a
 * given revision.
 */
using IS.DaldeNia.DAL.Revision.Interface;
using IS.DaldeNia.Platform.DAL.Common;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using System.Collections.Generic;

namespace IS.DaldeNia.DAL.Revision
{ 
	public class RevisionReasonDAO : AbstractDAO<RevisionReason>
	{
		#region Constructors

		public RevisionReasonDAO(UnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

        #endregion

        public List<RevisionReason> GetRevisionReasonsByRevisionId(long revisionId)
        {
            // Matches on the foreign key column, so it needs no join, and returns an empty list
            // when the revision has no reasons.
            return DbSet.Where(x => x.Revision_Id == revisionId).ToList();
        }
	}		

}
