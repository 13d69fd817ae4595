/*
 * Gives RevisionPersonType entities data access through AbstractDAO; the constructor only forwards
 * the unit of work.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Revision.Interface;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.DAL.Common;

namespace IS.DaldeNia.DAL.Revision
{ 
	public class RevisionPersonTypeDAO : AbstractDAO<RevisionPersonType>
	{
		#region Constructors

		public RevisionPersonTypeDAO(UnitOfWorkBase context)
			: base(context)
		{
		}

		#endregion
	}		

}
