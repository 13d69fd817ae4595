/*
 * Data access for RevisionRepresentative rows, adding a lookup of all representatives recorded for
 * one revision result to the base AbstractDAO.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Revision.Interface;
using IS.DaldeNia.Platform.DAL.Common;
using System.Linq;
using IS.DaldeNia.DAL.Common;
using System.Collections.Generic;

namespace IS.DaldeNia.DAL.Revision
{ 
	public class RevisionRepresentativeDAO : AbstractDAO<RevisionRepresentative>
	{
		#region Constructors

		public RevisionRepresentativeDAO(UnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}
        #endregion

        public List<RevisionRepresentative> GetRevisionRepresentativesByRevisionResultId(long revisionResultId)
        {
            // Filters on the RevisionResult_Id foreign key only; no related entities are loaded,
            // and an unknown id gives an empty list.
            return DbSet.Where(x => x.RevisionResult_Id == revisionResultId).ToList();
        }
	}		

}
