using System.Linq;
using IS.DaldeNia.DAL.Revision.Interface;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.StandIn;
using Xunit;

namespace IS.DaldeNia.DAL.Revision.Tests
{
    public class PlanTests
    {
        [Fact]
        public void PlansOfInspectorate()
        {
            using (var unitOfWork = SqlServerStandIn.Open())
            {
                unitOfWork.ExecuteCommand(@"
                    INSERT INTO InspectorSet (Id, Inspectorate_Id) VALUES (1, 1), (2, 2);
                    INSERT INTO RevisionPlanSet (Id, Inspector_Id, Number) VALUES (1, 1, '1'), (2, 2, '2'), (3, 2, '3')");
                var plans = new RevisionPlanDAO(unitOfWork);

                // GetById is expected to load the Inspector navigation of plan 2.
                Assert.Equal(2, plans.GetById(2).Inspector.Id);
                // Inspectorate 2 owns inspector 2, who owns plans 2 and 3.
                Assert.Equal(new long[] { 2, 3 }, plans.GetByInspectorate(new Inspectorate { Id = 2, Code = 7 }).Select(x => x.Id));
                // With Code 0 all three plans come back although Id is still 2, so the expected
                // filter keys on a non-zero Code rather than on Id.
                Assert.Equal(3, plans.GetByInspectorate(new Inspectorate { Id = 2, Code = 0 }).Count);
            }
        }

        [Fact]
        public void PlanState()
        {
            using (var unitOfWork = SqlServerStandIn.Open())
            {
                unitOfWork.ExecuteCommand(@"
                    INSERT INTO RevisionPlanSet (Id, IsExecuted) VALUES (1, 1), (2, 0);
                    INSERT INTO RevisionSet (Id, RevisionPlan_Id) VALUES (1, 1), (2, 1), (3, 2);
                    INSERT INTO RevisionResultSet (Id, Revision_Id) VALUES (1, 1), (2, 3)");
                var plans = new RevisionPlanDAO(unitOfWork);

                // Plan 1 starts executed but only inspection 1 of its two has a result, so it is
                // expected to become not executed; the single inspection 3 of plan 2 has a result,
                // so plan 2 becomes executed.
                plans.CalculatePlanState(1);
                plans.CalculatePlanState(2);
                plans.MarkAsApproved(2);

                // No SaveChanges is called, so CalculatePlanState and MarkAsApproved are expected
                // to write to the table themselves.
                Assert.Equal(new[] { false, true }, unitOfWork.ExecuteQuery<bool>("SELECT IsExecuted FROM RevisionPlanSet ORDER BY Id"));
                Assert.Equal(new[] { false, true }, unitOfWork.ExecuteQuery<bool>("SELECT IsApproved FROM RevisionPlanSet ORDER BY Id"));
            }
        }

        [Fact]
        public void PlanCounts()
        {
            using (var unitOfWork = SqlServerStandIn.Open())
            {
                unitOfWork.ExecuteCommand(@"
                    INSERT INTO RevisionSet (Id, RevisionPlan_Id, NumberERP) VALUES (1, 1, '001'), (2, 1, NULL), (3, 1, NULL), (4, 2, NULL)");
                // Typed as the interface, so both counts are checked as IRevisionPlanDAO members.
                IRevisionPlanDAO plans = new RevisionPlanDAO(unitOfWork);

                // Plan 1 holds inspections 1 to 3, two of them with no NumberERP; inspection 4 of
                // plan 2 does not count.
                Assert.Equal(3, plans.GetRevisionCount(1));
                Assert.Equal(2, plans.GetNumberlessRevisionCount(1));
            }
        }

        [Fact]
        public void RegistryExchangeQueues()
        {
            using (var unitOfWork = SqlServerStandIn.Open())
            {
                // Plan 1 waits for a first exchange, plan 2 was changed after it; plan 3 is not sent.
                // Inspections 3 and 4 have no plan: 3 waits for a first exchange, 4 was changed.
                unitOfWork.ExecuteCommand(@"
                    INSERT INTO RevisionPlanSet (Id, IsSended, Status, MessageId, ERPChanged) VALUES (1, 1, NULL, NULL, 0), (2, 1, 1, NULL, 1), (3, 0, NULL, NULL, 1);
                    INSERT INTO RevisionSet (Id, RevisionPlan_Id, IsSended, Status, MessageId, ERPChanged)
                    VALUES (1, 1, 1, NULL, NULL, 0), (2, 2, 1, NULL, NULL, 0), (3, NULL, 1, NULL, NULL, 0), (4, NULL, 1, 1, NULL, 1), (5, NULL, 0, NULL, NULL, 1)");
                var plans = new RevisionPlanDAO(unitOfWork);

                // Plan 1 is sent with no Status and not changed, the first-exchange case; plan 3
                // is not sent and is never listed.
                Assert.Equal(new long[] { 1 }, plans.GetListIdRevisionPlanSet());
                // The U lists hold inspection Ids of inspections without a plan; inspection 5 is
                // not sent.
                Assert.Equal(new long[] { 3 }, plans.GetListIdRevisionUPlanSet());
                // Plan 2 has a Status and ERPChanged set, the correction case.
                Assert.Equal(new long[] { 2 }, plans.GetListIdCorrectRevisionPlanSet());
                Assert.Equal(new long[] { 4 }, plans.GetListIdCorrectRevisionUPlanSet());
                // No results exist yet, so no plan waits for a result exchange.
                Assert.Empty(plans.GetListIdRevisionResultSet());

                // Unsent results: of plan 1, of inspection 3, and a changed one of inspection 4.
                unitOfWork.ExecuteCommand(@"
                    INSERT INTO RevisionResultSet (Id, Revision_Id, Status, MessageId, ERPChanged) VALUES (1, 1, NULL, NULL, 0), (2, 3, NULL, NULL, 0), (3, 4, 1, NULL, 1)");

                // Plan 2 still has no result, so its change is still a plan correction.
                Assert.Equal(new long[] { 2 }, plans.GetListIdCorrectRevisionPlanSet());
                // Plan 1 is listed by its plan Id through result 1 of its inspection 1.
                Assert.Equal(new long[] { 1 }, plans.GetListIdRevisionResultSet());
                // Result 2 belongs to inspection 3, and the list holds the inspection Id 3, not
                // the result Id.
                Assert.Equal(new long[] { 3 }, plans.GetListIdRevisionUResultSet());
                Assert.Empty(plans.GetListIdCorrectRevisionResultSet());
                // Result 3 of inspection 4 has a Status and ERPChanged, so inspection 4 is a
                // result correction.
                Assert.Equal(new long[] { 4 }, plans.GetListIdCorrectRevisionUResultSet());

                // Once a result of plan 1 has a registry status, its other results are corrections;
                // the first result of plan 2 is still a first submission.
                unitOfWork.ExecuteCommand("INSERT INTO RevisionResultSet (Id, Revision_Id, Status) VALUES (4, 1, 1), (5, 2, NULL)");

                // Result 5 of inspection 2 gives plan 2 its first result, while plan 1 moves to
                // the correction list because its result 4 has Status 1.
                Assert.Equal(new long[] { 2 }, plans.GetListIdRevisionResultSet());
                Assert.Equal(new long[] { 1 }, plans.GetListIdCorrectRevisionResultSet());
            }
        }

        [Fact]
        public void PlanByMessage()
        {
            using (var unitOfWork = SqlServerStandIn.Open())
            {
                unitOfWork.ExecuteCommand("INSERT INTO RevisionPlanSet (Id, MessageId, Number) VALUES (1, 'm1', '1'), (2, 'm2', '2'), (3, 'm2', '3')");
                var plans = new RevisionPlanDAO(unitOfWork);

                Assert.Equal(1, plans.GetByMessageId("m1").Id);
                // Message Id m2 is on plans 2 and 3, so the plan number is needed to pick one; m1
                // with number 3 matches nothing.
                Assert.Equal(3, plans.GetByMessageIdAndNumberPlan("m2", "3").Id);
                Assert.Null(plans.GetByMessageIdAndNumberPlan("m1", "3"));
            }
        }
    }
}
