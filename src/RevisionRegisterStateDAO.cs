/*
 * Data access for RevisionRegisterState rows, adding a lookup of one state by its exact name to
 * the members inherited from AbstractDAO.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Revision.Interface;
using IS.DaldeNia.Platform.DAL.Common;
using System.Linq;
using IS.DaldeNia.DAL.Common;

namespace IS.DaldeNia.DAL.Revision
{ 
	public class RevisionRegisterStateDAO : AbstractDAO<RevisionRegisterState>
	{
		#region Constructors

		public RevisionRegisterStateDAO(UnitOfWorkBase context)
			: base(context)
		{
		}

		#endregion
        public RevisionRegisterState GetByName(string revisionRegisterStateName)
        {
            // Returns null when no state has this name and throws when several rows share it.
            return DbSetView.Where(x => x.Name == revisionRegisterStateName).SingleOrDefault();
        }
	}		

}
