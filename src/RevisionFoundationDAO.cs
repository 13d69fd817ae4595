/*
 * Gives RevisionFoundation entities data access by passing the unit of work to AbstractDAO, and
 * adds no members of its own.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Revision.Interface;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Revision
{ 
	public class RevisionFoundationDAO : AbstractDAO<RevisionFoundation>
	{
		#region Constructors

		public RevisionFoundationDAO(UnitOfWorkBase context)
			: base(context)
		{
		}

		#endregion
	}		

}
