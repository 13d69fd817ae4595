/*
 * Reads and updates revision plans (RevisionPlan) and the revisions and results under them. Some
 * methods are entity queries that eagerly load Inspector, and others are raw SQL run on the shared
 * unit of work. The erp region returns id lists that are split two ways: plan ids versus ids of
 * revisions with no plan (the "U" methods), and first sends versus corrections, using Status,
 * MessageId, IsSended and ERPChanged. Plans are later looked up again by MessageId.
 * CalculatePlanState and MarkAsApproved write their flags with UPDATE statements rather than
 * through loaded entities.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.DAL.Revision.Interface;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.DAL.Revision
{
    /// <summary>
    /// Доступ к данным - План проверки
    /// </summary>
    public class RevisionPlanDAO : AbstractDAO<RevisionPlan>, IRevisionPlanDAO
    {
        #region Constructors

        public RevisionPlanDAO(UnitOfWorkBase context)
            : base(context)
        {

        }

        #endregion

        #region Public methods

        public override RevisionPlan GetById(long id)
        {
            // Include loads the Inspector with the plan in one query. Single throws when no plan
            // has this id, unlike lookups that return null.
            return DbSet.Include(x => x.Inspector).Where(x=>x.Id == id).Single();
        }

        /// <summary>
        /// Получение списка графиков проверок, в соответствии с переданной в аргументах территориальной инспекцией
        /// </summary>
        /// <returns>Список графиков проверок</returns>
        public List<RevisionPlan> GetByInspectorate(Inspectorate inspectorate)
        {
            // An inspectorate with Code 0 gets every plan from GetAll, not a filtered list; a null
            // inspectorate throws before any query runs.
            if (inspectorate.Code == 0)
                return GetAll();
            // Filters through the plan's inspector, so a plan is listed under the inspectorate its
            // Inspector belongs to.
            return DbSet.Include(x => x.Inspector).Where(x => x.Inspector.Inspectorate_Id == inspectorate.Id).ToList();
        }

        /// <summary>
        /// Установка флага исполнения для графика проверок в зависимости от полноты исполнения проверок в графике
        /// </summary>
        public void CalculatePlanState(long id)
        {
            // The LEFT JOIN with rr.Id IS NULL finds revisions of the plan that have no result
            // row. For example, 3 revisions of which 2 have results gives IsExecuted = 0. A plan
            // with no revisions makes EXISTS false and so gets IsExecuted = 1. The same id fills
            // both {0} places.
            this._unitOfWork.ExecuteCommand(@"UPDATE RevisionPlanSet SET IsExecuted = CASE WHEN EXISTS
	(
	SELECT r.Id from RevisionSet r 
		LEFT JOIN RevisionResultSet rr on rr.Revision_Id = r.id
		WHERE r.RevisionPlan_Id = {0}
		AND rr.Id IS NULL
	)
	THEN 0 ELSE 1 END
	WHERE Id = {0}", id);
        }

        /// <summary>
        /// Получить количество проверок без присвоенного номера у графика проверок
        /// </summary>
        /// <param name="id">plan id</param>
        public int GetNumberlessRevisionCount(long id)
        {
            // COUNT(*) always yields one row, so First() does not throw, and a plan with no
            // revisions returns 0.
            return this._unitOfWork.ExecuteQuery<int>(@"SELECT Count(*) FROM RevisionSet WHERE RevisionPlan_Id = {0} AND NumberERP IS NULL", id).First();
        }

        /// <summary>
        /// Установка флага "Утвержден"
        /// </summary>
        /// <param name="id">Id плана проверки</param>
        public void MarkAsApproved(long id)
        {
            // Sets the flag only and checks nothing; an unknown id updates no row and raises no
            // error.
            this._unitOfWork.ExecuteCommand(@"UPDATE RevisionPlanSet SET IsApproved = 1 WHERE Id = {0}", id);
        }

        /// <summary>
        /// Количество проверок у графика в плане проверок
        /// </summary>
        public int GetRevisionCount(long revisionPlan_Id)
        {
            // Counts every revision of the plan, numbered or not; compare with
            // GetNumberlessRevisionCount.
            return this._unitOfWork.ExecuteQuery<int>(@"SELECT Count(*) FROM RevisionSet WHERE RevisionPlan_Id = {0}", revisionPlan_Id).First();
        }
        #endregion

        #region erp
        public List<long> GetListIdRevisionPlanSet()
        {
            // Plan ids already marked as sent (IsSended = 1) that have neither a registry Status
            // nor a MessageId yet.
            return this._unitOfWork.ExecuteQuery<long>(@"SELECT Id FROM RevisionPlanSet WHERE Status IS NULL AND MessageId IS NULL AND IsSended = 1").ToList();
        }

        public List<long> GetListIdRevisionUPlanSet()
        {
            // Returns revision ids, not plan ids: revisions with no plan that meet the same
            // unsent-reply conditions as plans in GetListIdRevisionPlanSet.
            return this._unitOfWork.ExecuteQuery<long>(@"SELECT Id FROM RevisionSet WHERE RevisionPlan_Id IS NULL AND Status IS NULL AND MessageId IS NULL AND IsSended = 1").ToList();
        }

        /// <summary>
        /// Plans that already have a registry Status, have no result yet and were changed on the
        /// plan or on any revision. GROUP BY returns each plan once even when several revisions
        /// changed.
        /// </summary>
        public List<long> GetListIdCorrectRevisionPlanSet()
        {
            return this._unitOfWork.ExecuteQuery<long>(@"SELECT rp.Id FROM RevisionSet r
                                                    JOIN RevisionPlanSet rp  ON r.RevisionPlan_Id = rp.Id
                                                    WHERE (rp.ERPChanged = 1 OR r.ERPChanged = 1) AND rp.MessageId IS NULL AND rp.Status IS NOT NULL  AND rp.IsSended = 1
                                                    AND (select count(*) from RevisionResultSet rr
                                                    JOIN RevisionSet r2 ON r2.Id = rr.Revision_Id
                                                    WHERE r2.RevisionPlan_Id = rp.Id) = 0
                                                    GROUP BY rp.Id").ToList();
        }

        public List<long> GetListIdCorrectRevisionUPlanSet()
        {
            // Revision ids with no plan that already have a Status but were changed (ERPChanged)
            // and carry no MessageId. These are the counterpart of GetListIdCorrectRevisionPlanSet
            // for plan-less revisions.
            return this._unitOfWork.ExecuteQuery<long>(@"SELECT r.Id FROM RevisionSet r
                                                    WHERE RevisionPlan_Id IS NULL AND r.ERPChanged = 1 AND r.MessageId IS NULL AND r.Status IS NOT NULL AND r.IsSended = 1").ToList();
        }

        public List<long> GetListIdRevisionResultSet()
        {
            // Plan ids having at least one result with no Status and no MessageId, where no result
            // of the plan has a Status yet. Rows multiplied by the violation join collapse under
            // GROUP BY, so each plan appears once.
            return this._unitOfWork.ExecuteQuery<long>(@"SELECT rp.Id
                                                    FROM RevisionResultSet rr
                                                    JOIN RevisionSet r ON r.Id = rr.Revision_Id
                                                    JOIN RevisionPlanSet rp ON r.RevisionPlan_Id = rp.Id
                                                    LEFT JOIN RevisionViolationSet rv ON rv.RevisionResult_Id = rr.Id
                                                    WHERE rr.Status IS NULL AND rr.MessageId IS NULL AND rp.IsSended = 1 and 
                                                    (select count(*) from RevisionResultSet rr2
                                                    JOIN RevisionSet r2 ON r2.Id = rr2.Revision_Id
                                                    where r2.RevisionPlan_Id = rp.Id and rr2.Status IS NOT NULL) = 0
                                                    GROUP BY rp.Id").ToList();
        }

        public List<long> GetListIdRevisionUResultSet()
        {
            // Revision ids with no plan that have a result lacking Status and MessageId. There is
            // no GROUP BY, so a revision with two such results is returned twice.
            return this._unitOfWork.ExecuteQuery<long>(@"SELECT r.Id
                                                    FROM RevisionResultSet rr
                                                    JOIN RevisionSet r ON r.Id = rr.Revision_Id
                                                    WHERE RevisionPlan_Id IS NULL AND rr.Status IS NULL AND rr.MessageId IS NULL AND r.IsSended = 1").ToList();
        }

        public List<long> GetListIdCorrectRevisionResultSet()
        {
            // Same query as GetListIdRevisionResultSet except the subquery ends in > 0. It returns
            // plans where some result already has a Status while another still lacks Status and
            // MessageId.
            return this._unitOfWork.ExecuteQuery<long>(@"SELECT rp.Id
                                                    FROM RevisionResultSet rr
                                                    JOIN RevisionSet r ON r.Id = rr.Revision_Id
                                                    JOIN RevisionPlanSet rp ON r.RevisionPlan_Id = rp.Id
                                                    LEFT JOIN RevisionViolationSet rv ON rv.RevisionResult_Id = rr.Id
                                                    WHERE rr.Status IS NULL AND rr.MessageId IS NULL AND rp.IsSended = 1 and 
                                                    (select count(*) from RevisionResultSet rr2
                                                    JOIN RevisionSet r2 ON r2.Id = rr2.Revision_Id
                                                    where r2.RevisionPlan_Id = rp.Id and rr2.Status IS NOT NULL) > 0
                                                    GROUP BY rp.Id").ToList();
        }

        public List<long> GetListIdCorrectRevisionUResultSet()
        {
            // Revision ids with no plan where the result, or any violation of it, has ERPChanged
            // set and the result already has a Status. Each matching join row is returned, so a
            // result with two changed violations returns its revision id twice.
            return this._unitOfWork.ExecuteQuery<long>(@"SELECT r.Id
                                                    FROM RevisionResultSet rr
                                                    JOIN RevisionSet r ON r.Id = rr.Revision_Id
                                                    LEFT JOIN RevisionViolationSet rv ON rv.RevisionResult_Id = rr.Id
                                                    WHERE RevisionPlan_Id IS NULL AND (rr.ERPChanged = 1 OR rv.ERPChanged = 1) AND rr.Status IS NOT NULL AND rr.MessageId IS NULL AND r.IsSended = 1").ToList();
        }

        public RevisionPlan GetByMessageId(string id)
        {
            // FirstOrDefault returns null when no plan carries this MessageId, and takes the first
            // plan when several do.
            return DbSet.Include(x => x.Inspector).Where(x => x.MessageId == id).FirstOrDefault();
        }

        public RevisionPlan GetByMessageIdAndNumberPlan(string id, string number)
        {
            // Narrows the MessageId match to the plan Number as well; null when no plan matches
            // both.
            return DbSet.Include(x => x.Inspector).Where(x => x.MessageId == id && x.Number == number).FirstOrDefault();
        }
        #endregion
    }
}
