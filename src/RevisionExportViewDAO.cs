/*
 * Reads rows of the vwRevisionExport view through raw SQL on the unit of work, ordering both
 * queries by UpdateTimestamp, and supplies the scheduled-revision register name from
 * LogReportConsts. GetCurrent narrows the result to rows updated after a given timestamp.
 */
using System.Collections.Generic;
using System.Linq;

using IS.DaldeNia.Platform.Core.Data.Consts;
using IS.DaldeNia.Platform.DAL.Common;

using CodeFirstCore = IS.DaldeNia.Core.Data;

namespace IS.DaldeNia.DAL.Revision
{
    public class RevisionExportViewDAO: AbstractRegisterDAO<CodeFirstCore.RevisionExportView>
    {
        public RevisionExportViewDAO(UnitOfWorkBase context) : base(context) { }

        protected override string registerName
        {
            get { return LogReportConsts.RegisterRevisionScheduled; }
        }

        protected override string viewName
        {
            get { return "vwRevisionExport"; }
        }

        protected override string orderBy
        {
            get { return "UpdateTimestamp"; }
        }

        public override List<CodeFirstCore.RevisionExportView> GetAll()
        {
            return _unitOfWork.ExecuteQuery<CodeFirstCore.RevisionExportView>(
                $"SELECT * FROM {viewName} ORDER BY {orderBy}").ToList();
        }

        /// <summary>
        /// minTimestamp is exclusive: passing 500, the largest value already read, returns only
        /// rows whose UpdateTimestamp is above 500.
        /// </summary>
        public List<CodeFirstCore.RevisionExportView> GetCurrent(long minTimestamp)
        {
            return _unitOfWork.ExecuteQuery<CodeFirstCore.RevisionExportView>(
                $"SELECT * FROM {viewName} WHERE UpdateTimestamp>{minTimestamp} ORDER BY {orderBy}").ToList();
        }
    }
}
