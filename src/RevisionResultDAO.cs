/*
 * Data access for revision results, where one revision can have several RevisionResult rows. It
 * offers a lookup by id with its Revision loaded, lists of a revision's results ordered by Id, and
 * lists narrowed to results still missing rGuidErp or NumberGUIDERP.
 */
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Revision.Interface;
using IS.DaldeNia.Platform.DAL.Common;
using System;
using System.Data.Entity;
using System.Linq;
using IS.DaldeNia.DAL.Common;
using System.Collections.Generic;

namespace IS.DaldeNia.DAL.Revision
{ 
        
	public class RevisionResultDAO : AbstractDAO<RevisionResult>
	{
		#region Constructors
		public RevisionResultDAO(UnitOfWorkBase context)
			: base(context)
		{
		}
        #endregion

        public override RevisionResult GetById(long id)
        {
            // Loads the parent Revision eagerly. Single throws when the id does not exist.
            return DbSet.Include(x => x.Revision).Where(x => x.Id == id).Single();
        }

        [Obsolete("Изменены связи в модули проверок. Теперь у проверки может быть несколько результатов. Использовать данный метод неправильно!")]
        public RevisionResult GetByRevisionId(long revision_id)
        {
            // Returns only the first matching result, with no ordering, even when the revision has
            // several.
            return DbSetView.Include(x => x.Revision).Where(x => x.Revision.Id == revision_id).FirstOrDefault();
        }

        public List<RevisionResult> GetRevisionResultsByRevisionId(long revisionId)
        {
            // Ordering by Id gives results in insertion order, so the first element is the
            // lowest-id result.
            return DbSet.Where(x => x.Revision_Id == revisionId).OrderBy(y=>y.Id).ToList();
        }

        public List<RevisionResult> GetRevisionResultsNoGuidByRevisionId(long revisionId)
        {
            // Keeps only results with IsHasResult true that have no rGuidErp yet.
            return DbSet.Where(x => x.Revision_Id == revisionId && x.IsHasResult == true && x.rGuidErp.HasValue == false).OrderBy(y => y.Id).ToList();
        }

        public List<RevisionResult> GetRevisionResultsNoNumberGuidByRevisionId(long revisionId)
        {
            // Unlike the method above, this ignores IsHasResult and keeps every result of the
            // revision that lacks NumberGUIDERP.
            return DbSet.Where(x => x.Revision_Id == revisionId && x.NumberGUIDERP.HasValue == false).OrderBy(y => y.Id).ToList();
        }
    }		

}
