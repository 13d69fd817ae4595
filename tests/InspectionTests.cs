using System;
using System.Linq;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.StandIn;
using Xunit;

namespace IS.DaldeNia.DAL.Revision.Tests
{
    public class InspectionTests
    {
        // Two inspectorates with an inspector each; plan 1 holds inspections 1 (sent, with a result
        // and an official person) and 2; inspection 3 has no plan.
        private static UnitOfWork OpenWithInspections()
        {
            // The caller owns the returned unit of work and must dispose it; each test does so
            // with a using block.
            var unitOfWork = SqlServerStandIn.Open();
            // Rows get explicit Ids so that asserts can name them, and link columns such as
            // Inspector_Id and RevisionPlan_Id refer to those Ids. Inspection 3 shares NumberERP
            // '001' with inspection 1 but has no plan, which the number lookup below relies on.
            unitOfWork.ExecuteCommand(@"
                INSERT INTO InspectorateSet (Id, Code, Name) VALUES (1, 5, 'Северная'), (2, 7, 'Южная');
                INSERT INTO InspectorSet (Id, Inspectorate_Id) VALUES (1, 1), (2, 2);
                INSERT INTO RevisionTypeSet (Id, Name) VALUES (1, 'Плановая'), (2, 'Внеплановая');
                INSERT INTO RevisionRegisterStateSet (Id, Name) VALUES (1, 'Новая'), (2, 'Отправлена');
                INSERT INTO RevisionNotificationTypeSet (Id, Name, IsActive) VALUES (1, 'Почта', 1), (2, 'Факс', 0);
                INSERT INTO RevisionPlanSet (Id, Inspector_Id, Number) VALUES (1, 1, '1'), (2, 2, '2');
                INSERT INTO RevisionSet (Id, Inspector_Id, RevisionType_Id, RevisionRegisterState_Id, RevisionNotificationType_Id,
                    RevisionPlan_Id, NumberERP, MessageId, IsSended)
                VALUES (1, 1, 1, 2, 1, 1, '001', 'm1', 1), (2, 2, 2, 1, 2, 1, '002', 'm2', 0), (3, 2, 2, 1, 2, NULL, '001', NULL, 1);
                INSERT INTO RevisionResultSet (Id, Revision_Id) VALUES (1, 1);
                INSERT INTO RevisionOfficialPersonSet (Id, Revision_Id) VALUES (1, 1);");
            return unitOfWork;
        }

        [Fact]
        public void LookupsByName()
        {
            using (var unitOfWork = OpenWithInspections())
            {
                // GetByName looks up the Name column; the expected Ids are those given in the
                // seed.
                Assert.Equal(2, new RevisionTypeDAO(unitOfWork).GetByName("Внеплановая").Id);
                Assert.Equal(2, new RevisionRegisterStateDAO(unitOfWork).GetByName("Отправлена").Id);
                var notificationTypes = new RevisionNotificationTypeDAO(unitOfWork);
                Assert.Equal(2, notificationTypes.GetByName("Факс").Id);
                // An unknown name yields null rather than an exception.
                Assert.Null(notificationTypes.GetByName("Телеграф"));
                // Only notification type 1 has IsActive set, so exactly one active type is
                // expected.
                Assert.Equal("Почта", Assert.Single(notificationTypes.GetActiveNotificationTypes()).Name);
            }
        }

        [Fact]
        public void LoadInspection()
        {
            using (var unitOfWork = OpenWithInspections())
            {
                // With lazy loading off, a navigation property is filled only if the DAO query
                // loads it, so the asserts below tell the eager-loading methods from the plain
                // ones.
                unitOfWork.Configuration.LazyLoadingEnabled = false;
                var revisions = new RevisionDAO(unitOfWork);

                // GetByIdNotInclude loads no relations, so Inspector stays null even though
                // inspection 2 has Inspector_Id 2.
                Assert.Null(revisions.GetByIdNotInclude(2).Inspector);
                // GetById is expected to load the inspector with its inspectorate, the type,
                // register state, plan, results and official persons.
                var revision = revisions.GetById(1);
                Assert.Equal("Северная", revision.Inspector.Inspectorate.Name);
                Assert.Equal("Плановая", revision.RevisionType.Name);
                Assert.Equal("Отправлена", revision.RevisionRegisterState.Name);
                Assert.Equal("1", revision.RevisionPlan.Number);
                Assert.Single(revision.RevisionResult);
                Assert.Single(revision.RevisionOfficialPerson);
                // A missing Id gives null from GetById but an InvalidOperationException from
                // GetByIdNotInclude, so callers must handle the two differently.
                Assert.Null(revisions.GetById(9));
                Assert.Throws<InvalidOperationException>(() => revisions.GetByIdNotInclude(9));

                Assert.Equal(2, revisions.GetByMessageId("m2").Id);
                // The plan Id comes first and the number second. Number '001' is on inspection 1
                // of plan 1 and on inspection 3 with no plan, so the plan Id decides; plan 2 holds
                // no inspection at all, which gives null.
                Assert.Equal(1, revisions.GetByNumberAndPlanId(1, "001").Id);
                Assert.Null(revisions.GetByNumberAndPlanId(2, "001"));
            }
        }

        [Fact]
        public void InspectionsOfPlan()
        {
            using (var unitOfWork = OpenWithInspections())
            {
                var revisions = new RevisionDAO(unitOfWork);

                // Inspection 3 has no plan and is left out; the Ids are sorted because no order is
                // asserted.
                Assert.Equal(new long[] { 1, 2 }, revisions.GetByRevisionPlanId(1).Select(x => x.Id).OrderBy(x => x));
                // Of the two inspections of plan 1 only inspection 1 is expected to be sent; it
                // differs from inspection 2 in IsSended, register state and having a result, and
                // the test does not separate these.
                Assert.Equal(1, Assert.Single(revisions.GetByRevisionPlanIdToSend(1)).Id);
                // The same set as GetByRevisionPlanId, returned as bare Ids.
                Assert.Equal(new long[] { 1, 2 }, revisions.GetRevisionIdByPlanId(1).OrderBy(x => x));
            }
        }

        [Fact]
        public void IssuedResultsAndOfficialPersons()
        {
            using (var unitOfWork = OpenWithInspections())
            {
                var revisions = new RevisionDAO(unitOfWork);

                // True is expected for inspection 1 alone, the only one with a result and an
                // official person in the seed.
                Assert.True(revisions.IsIssueRevisionResult(1));
                Assert.False(revisions.IsIssueRevisionResult(2));
                Assert.True(revisions.IsIssueRevisionOfficialPerson(1));
                Assert.False(revisions.IsIssueRevisionOfficialPerson(2));
                // For an unknown inspection Id the check throws instead of returning false.
                Assert.Throws<InvalidOperationException>(() => revisions.IsIssueRevisionResult(9));
            }
        }

        [Fact]
        public void Results()
        {
            using (var unitOfWork = OpenWithInspections())
            {
                // Results 2 to 4 belong to inspection 1 alongside seeded result 1 and vary
                // IsHasResult, rGuidErp and NumberGUIDERP; result 5 is the only one of inspection
                // 2.
                unitOfWork.ExecuteCommand(@"
                    INSERT INTO RevisionResultSet (Id, Revision_Id, IsHasResult, rGuidErp, NumberGUIDERP)
                    VALUES (2, 1, 1, NULL, NULL), (3, 1, 1, X'00112233445566778899AABBCCDDEEFF', NULL),
                           (4, 1, 0, NULL, X'00112233445566778899AABBCCDDEEFF'), (5, 2, 1, NULL, NULL)");
                var results = new RevisionResultDAO(unitOfWork);

                Assert.Equal(1, results.GetById(1).Revision.Id);
#pragma warning disable CS0618
                // Inspection 2 has exactly one result, 5; inspection 3 has none and gives null.
                Assert.Equal(5, results.GetByRevisionId(2).Id);
                Assert.Null(results.GetByRevisionId(3));
#pragma warning restore CS0618
                // The assert checks the Id order as returned, without sorting.
                Assert.Equal(new long[] { 1, 2, 3, 4 }, results.GetRevisionResultsByRevisionId(1).Select(x => x.Id));
                // Only result 2 has IsHasResult set and no rGuidErp: result 3 has rGuidErp, result
                // 4 has IsHasResult 0, and result 1 was inserted without IsHasResult.
                Assert.Equal(new long[] { 2 }, results.GetRevisionResultsNoGuidByRevisionId(1).Select(x => x.Id));
                // Only result 4 has NumberGUIDERP, so it alone is left out; result 1 shows that
                // IsHasResult plays no part here.
                Assert.Equal(new long[] { 1, 2, 3 }, results.GetRevisionResultsNoNumberGuidByRevisionId(1).Select(x => x.Id));
            }
        }

        [Fact]
        public void RelatedLists()
        {
            using (var unitOfWork = OpenWithInspections())
            {
                // Only Ids and link columns are filled; official person 2 has InvolvedAsResult and
                // a GuidErp, and the precept rows point at violation Ids for which no violation
                // rows are inserted.
                unitOfWork.ExecuteCommand(@"
                    INSERT INTO RevisionOfficialPersonSet (Id, Revision_Id, InvolvedAsResult, GuidErp)
                    VALUES (2, 1, 1, X'00112233445566778899AABBCCDDEEFF'), (3, 2, 1, NULL);
                    INSERT INTO RevisionReasonSet (Id, Revision_Id) VALUES (1, 1), (2, 2);
                    INSERT INTO RevisionRepresentativeSet (Id, RevisionResult_Id) VALUES (1, 1), (2, 2);
                    INSERT INTO RevisionViolationPreceptSet (Id, RevisionViolation_Id) VALUES (1, 1), (2, 2);
                    INSERT INTO ERPPlanRegularViolationSet (Id, RevesionResult_Id, IdViolationSentERP) VALUES (1, 1, 1), (2, 1, 2), (3, 2, 2)");
                var officialPersons = new RevisionOfficialPersonDAO(unitOfWork);

                // Official person 1 comes from the seed and person 2 from this insert; person 3
                // belongs to inspection 2.
                Assert.Equal(new long[] { 1, 2 }, officialPersons.GetRevisionOfficialPeopleByRevisionId(1).Select(x => x.Id));
                // Person 2 is the only one of inspection 1 with InvolvedAsResult set.
                Assert.Equal(2, Assert.Single(officialPersons.GetRevisionResultOfficialPeopleByRevisionId(1)).Id);
                // Person 2 is left out of the new list; it differs from person 1 in both
                // InvolvedAsResult and GuidErp, and the test does not separate these.
                Assert.Equal(1, Assert.Single(officialPersons.GetNewRevisionOfficialPeopleByRevisionId(1)).Id);
                Assert.Equal(2, Assert.Single(new RevisionReasonDAO(unitOfWork).GetRevisionReasonsByRevisionId(2)).Id);
                Assert.Equal(2, Assert.Single(new RevisionRepresentativeDAO(unitOfWork).GetRevisionRepresentativesByRevisionResultId(2)).Id);
                Assert.Equal(2, Assert.Single(new RevisionViolationPreceptDAO(unitOfWork).GetRevisionViolationPreceptsByRevisionViolationId(2)).Id);
                var erpViolations = new ERPPlanRegularViolationDAO(unitOfWork);
                // The first argument matches RevesionResult_Id and the second IdViolationSentERP:
                // result 1 with number 2 is row 2, and no row pairs result 2 with number 1, so
                // null.
                Assert.Equal(2, erpViolations.GetByIdRevisionAndNumberViolation(1, 2).Id);
                Assert.Null(erpViolations.GetByIdRevisionAndNumberViolation(2, 1));
            }
        }
    }
}
