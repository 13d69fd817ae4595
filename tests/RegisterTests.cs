/*
 * Checks the register view DAOs: scheduled inspections are those with a plan, unscheduled ones
 * those without, plus plan lists, an export feed ordered by update stamp and a paged list of
 * persons at risk. Most tests start from OpenWithRegisters and query one DAO through its lookup,
 * search, paging and delete members; the paging members also report the total number of matches
 * through count. Ids sorts the returned Ids so that asserts do not rely on view order, except
 * where a test checks order on purpose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.StandIn;
using Xunit;

namespace IS.DaldeNia.DAL.Revision.Tests
{
    public class RegisterTests
    {
        /// <summary>
        /// Only Id and Code are set; searches with North are expected to match inspectorate 1.
        /// </summary>
        private static readonly Inspectorate North = new Inspectorate { Id = 1, Code = 5 };

        // Plan 1 (inspectorate 1) holds inspections 1 and 2, plan 2 (inspectorate 2) inspection 3;
        // inspections 4 to 6 have no plan. Inspections 2 and 6 have no dates.
        private static UnitOfWork OpenWithRegisters()
        {
            var unitOfWork = SqlServerStandIn.Open();
            // Inspections 1 and 4 share a start day, inspection 4 starting late that evening,
            // which tests that day bounds ignore the time; person number 200 is only on inspection
            // 3.
            unitOfWork.ExecuteCommand(@"
                INSERT INTO InspectorSet (Id, Inspectorate_Id) VALUES (1, 1), (2, 2);
                INSERT INTO RevisionPlanSet (Id, Inspector_Id, Year) VALUES (1, 1, 2026), (2, 2, 2025);
                INSERT INTO RevisionSet (Id, RevisionPlan_Id, Inspector_Id, PersonNumber, StartDate, OrderDate) VALUES
                    (1, 1, 1, 100, '20260310 10:00:00.000', '20260301 09:00:00.000'),
                    (2, 1, 1, 100, NULL, NULL),
                    (3, 2, 2, 200, '20260415 10:00:00.000', '20260410 09:00:00.000'),
                    (4, NULL, 1, 100, '20260310 23:30:00.000', NULL),
                    (5, NULL, 2, 100, '20260601 10:00:00.000', NULL),
                    (6, NULL, 1, 100, NULL, NULL)");
            return unitOfWork;
        }

        /// <summary>
        /// Sorts without removing duplicates, so repeated Ids, as from PrintPlan, still show.
        /// </summary>
        private static long[] Ids<T>(IEnumerable<T> rows, Func<T, long> id)
        {
            return rows.Select(id).OrderBy(x => x).ToArray();
        }

        [Fact]
        public void ScheduledInspections()
        {
            using (var unitOfWork = OpenWithRegisters())
            {
                unitOfWork.ExecuteCommand(@"
                    INSERT INTO RevisionResultSet (Id, Revision_Id) VALUES (1, 1);
                    INSERT INTO RevisionViolationSet (Id, RevisionResult_Id) VALUES (1, 1), (2, 1);
                    INSERT INTO OperationSet_AdministrativePrescription (Id, RevisionViolation_Id, PrescriptionNumber) VALUES (1, 1, 'П-1');
                    INSERT INTO OperationSet_AdministrativeViolation (Id, RevisionViolation_Id, ProtocolNumber) VALUES (1, 2, 'Пр-1');
                    INSERT INTO AdministrationViolationDecisionSet (Id, AdministrativeViolation_Id, ResolutionNumber) VALUES (1, 1, 'Р-1')");
                var register = new RevisionScheduledViewDAO(unitOfWork);

                // OrderDate comes from the inspection and Inspectorate_Id from its inspector.
                var row = register.GetById(1);
                Assert.Equal(new DateTime(2026, 3, 1, 9, 0, 0), row.OrderDate);
                Assert.Equal(1, row.Inspectorate_Id);
                // Person number 100 is on inspections 1, 2, 4, 5 and 6, but only 1 and 2 have a
                // plan.
                Assert.Equal(new long[] { 1, 2 }, Ids(register.Get(100), x => x.Id));
                Assert.Equal(new long[] { 1, 2, 3 }, Ids(register.GetAll(), x => x.Id));
                // Inspection 1 was ordered at 09:00 on the day of the 12:00 lower bound and still
                // matches, so the time of day is expected to be dropped; inspection 2 has no dates
                // and still matches, and inspection 3 is of the other inspectorate.
                Assert.Equal(new long[] { 1, 2 }, Ids(register.Search(North, new DateTime(2026, 3, 1, 12, 0, 0), new DateTime(2026, 3, 1), null), x => x.Id));
                // A lower bound one day after the order day of inspection 1 drops it, while
                // inspection 2 without dates stays.
                Assert.Equal(new long[] { 2, 3 }, Ids(register.Search(null, new DateTime(2026, 3, 2), null, null), x => x.Id));
                // The plan filter uses only the Id of the given plan.
                Assert.Equal(new long[] { 3 }, Ids(register.Search(null, null, null, new Core.Data.RevisionPlan { Id = 2 }), x => x.Id));
                // One row for each violation of inspection 1, with its prescription or protocol.
                Assert.Equal(new long[] { 1, 1, 2 }, Ids(register.PrintPlan(1), x => x.Id));
                // The view DAO creates no rows and returns null.
                Assert.Null(register.Create());

                // DeleteAndCommit takes effect at once, with no SaveChanges in between.
                register.DeleteAndCommit(2);
                Assert.Equal(new long[] { 1, 3 }, Ids(register.GetAll(), x => x.Id));
            }
        }

        [Fact]
        public void ScheduledInspectionPages()
        {
            using (var unitOfWork = OpenWithRegisters())
            {
                var register = new RevisionScheduledViewWebDAO(unitOfWork);
                int count;

                // After the person number come the page index, page size, order and an extra
                // filter: page 1 of size 1 ordered by Id is the second match, inspection 2, while
                // count holds both matches.
                Assert.Equal(2, register.GetWithPagging(100, 1, 1, "Id", null, out count).Single().Id);
                Assert.Equal(2, count);
                // Inspections 1 and 2 match, so count is 2 and page 0 of size 1 holds inspection
                // 1.
                Assert.Equal(1, register.SearchWithPagging(1, new DateTime(2026, 3, 10), null, 1, 0, 1, "Id", null, out count).Single().Id);
                Assert.Equal(2, count);
                // The last string is added to the query as a further condition written with a
                // leading AND; no inspection has person number 300, so the page is empty and count
                // is 0.
                Assert.Empty(register.SearchWithPagging(null, null, null, null, 0, 5, "Id", " AND PersonNumber = 300", out count));
                Assert.Equal(0, count);
            }
        }

        [Fact]
        public void UnscheduledInspections()
        {
            using (var unitOfWork = OpenWithRegisters())
            {
                var register = new RevisionUnscheduledViewDAO(unitOfWork);

                // StartDate is read from the view for an inspection without a plan.
                Assert.Equal(new DateTime(2026, 6, 1, 10, 0, 0), register.GetById(5).StartDate);
                Assert.Equal(new long[] { 4, 5, 6 }, Ids(register.Get(100), x => x.Id));
                Assert.Equal(new long[] { 4, 5, 6 }, Ids(register.GetAll(), x => x.Id));
                // Inspection 4 starts at 23:30 on the bound day and inspection 6 has no dates, so
                // both match, while inspection 5 is of inspectorate 2.
                Assert.Equal(new long[] { 4, 6 }, Ids(register.Search(North, new DateTime(2026, 3, 10, 12, 0, 0), new DateTime(2026, 3, 10)), x => x.Id));
                // From the next day on inspection 4 drops out, and 5 and 6 remain.
                Assert.Equal(new long[] { 5, 6 }, Ids(register.Search(null, new DateTime(2026, 3, 11), null), x => x.Id));
                Assert.Null(register.Create());

                register.DeleteAndCommit(6);
                Assert.Equal(new long[] { 4, 5 }, Ids(register.GetAll(), x => x.Id));
            }
        }

        [Fact]
        public void UnscheduledInspectionPages()
        {
            using (var unitOfWork = OpenWithRegisters())
            {
                var register = new RevisionUnscheduledViewWebDAO(unitOfWork);
                int count;

                // Page 0 of size 2 in Id DESC order gives the two highest of the three plan-less
                // inspections.
                Assert.Equal(new long[] { 6, 5 }, register.GetWithPagging(100, 0, 2, "Id DESC", null, out count).Select(x => x.Id));
                Assert.Equal(3, count);
                // The upper bound is the day inspection 5 starts at 10:00, and it still matches;
                // with the extra condition inspections 4 and 5 count, and page 1 of size 1 is
                // inspection 5.
                Assert.Equal(5, register.SearchWithPagging(null, null, new DateTime(2026, 6, 1), 1, 1, "Id", " AND StartDate IS NOT NULL", out count).Single().Id);
                Assert.Equal(2, count);
            }
        }

        [Fact]
        public void PlanRegister()
        {
            using (var unitOfWork = OpenWithRegisters())
            {
                var register = new RevisionPlanViewDAO(unitOfWork);

                // Plan 1 is the only plan of inspectorate 1; null lists every plan.
                Assert.Equal(1, register.GetRevisionPlans(North).Single().Id);
                Assert.Equal(2, register.GetRevisionPlans(null).Count);
                // Not sorted here: the view is expected to return plan 2 before plan 1.
                Assert.Equal(new long[] { 2, 1 }, register.GetAll().Select(x => x.Id));
                // The other plan view returns the same two plans, checked without order.
                Assert.Equal(new long[] { 1, 2 }, Ids(new RevisionPlanViewNewDAO(unitOfWork).GetAll(), x => x.Id));

                register.DeleteAndCommit(2);
                Assert.Equal(1, register.GetAll().Single().Id);
            }
        }

        [Fact]
        public void ExportFeed()
        {
            using (var unitOfWork = OpenWithRegisters())
            {
                var feed = new RevisionExportViewDAO(unitOfWork);
                // The feed is ordered by UpdateTimestamp; the seed inserts rows in Id order, so
                // the Ids come out 1 to 6.
                var all = feed.GetAll();
                Assert.Equal(new long[] { 1, 2, 3, 4, 5, 6 }, all.Select(x => x.Id));
                // GetCurrent returns rows stamped after the given stamp: after that of inspection
                // 4 come 5 and 6, and after the last one nothing.
                Assert.Equal(new long[] { 5, 6 }, feed.GetCurrent(all[3].UpdateTimestamp).Select(x => x.Id));
                Assert.Empty(feed.GetCurrent(all[5].UpdateTimestamp));

                // Changing inspection 2 and saving gives it a new stamp, which moves it after all
                // others.
                new RevisionDAO(unitOfWork).GetById(2).NumberERP = "002";
                unitOfWork.SaveChanges();

                Assert.Equal(2, feed.GetCurrent(all[5].UpdateTimestamp).Single().Id);
                Assert.Equal(2, feed.GetAll().Last().Id);
            }
        }

        [Fact]
        public void PersonsAtRisk()
        {
            // The year comes from today, so the risk rows are for the current and previous year
            // whenever the test runs.
            var year = DateTime.Today.Year;
            using (var unitOfWork = SqlServerStandIn.Open())
            {
                // The {0} and {1} placeholders are filled from the arguments after the SQL text.
                unitOfWork.ExecuteCommand(@"INSERT INTO AttractionRiskSet (Id, Attraction_Id, Inspectorate_Id, Year)
                    VALUES (1, 10, 1, {0}), (2, 20, 1, {0}), (3, 30, 1, {1}), (4, 40, 2, {0})", year, year - 1);
                var register = new RevisionPlanViewWebDAO(unitOfWork);
                int count = 0;

                Assert.Equal(new long[] { 10, 20 }, register.GetAllIDPersonAtRisk(1, year).OrderBy(x => x));
                // Page 1 of size 1 over persons 10 and 20 holds 20; IsChecked is set because 20 is
                // in the given list, while 30 from that list is of another year and does not
                // count.
                var page = register.GetPersonAtRiskPagging(1, 1, null, 1, year, null, ref count, new List<long> { 20, 30 });
                Assert.Equal(2, count);
                Assert.True(page.Single().IsChecked);
                Assert.Equal(20, page.Single().Attraction_Id);
                // The previous year has only person 30, and with no list given IsChecked stays
                // false.
                page = register.GetPersonAtRiskPagging(0, 5, "Attraction_Id DESC", 1, year - 1, null, ref count, null);
                Assert.Equal(1, count);
                Assert.False(page.Single().IsChecked);

                // The overload without an inspectorate argument is expected to read it from
                // Current.Inspectorate_Id; count 2 matches the current-year rows of inspectorate
                // 1.
                Current.Inspectorate_Id = 1;
                page = register.GetPersonAtRiskPagging(0, 1, "Attraction_Id DESC", null, out count);
                Assert.Equal(2, count);
                Assert.Equal(20, page.Single().Attraction_Id);
            }
        }
    }
}
