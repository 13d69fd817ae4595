/*
 * Checks RevisionViolationDAO and RevisionViolationWebDAO: reading violations, building the next
 * violation number from the Current region and inspectorate codes, and deleting a violation so
 * that prescriptions and administrative cases pointing at it lose the link. The two delete tests
 * differ in timing, as the plain DAO writes at once and the web DAO only on SaveChanges. Links
 * reads the link column back through SQL so that those writes are checked in the table itself.
 */
using System.Linq;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.StandIn;
using Xunit;

namespace IS.DaldeNia.DAL.Revision.Tests
{
    public class ViolationTests
    {
        // Result 1 has violations 1 and 2, result 2 violation 3. Violation 1 has a prescription and
        // an administrative case, violation 2 a prescription.
        private static UnitOfWork OpenWithViolations()
        {
            var unitOfWork = SqlServerStandIn.Open();
            // Violation 3 has no Number; violation 2 has different leading digits from the region
            // code that NextNumber sets.
            unitOfWork.ExecuteCommand(@"
                INSERT INTO RevisionResultSet (Id, Revision_Id) VALUES (1, 1), (2, 1);
                INSERT INTO RevisionViolationSet (Id, RevisionResult_Id, Number) VALUES (1, 1, 7700500000007), (2, 1, 7800500000099), (3, 2, NULL);
                INSERT INTO OperationSet_AdministrativePrescription (Id, RevisionViolation_Id) VALUES (1, 1), (2, 2);
                INSERT INTO OperationSet_AdministrativeViolation (Id, RevisionViolation_Id) VALUES (1, 1)");
            return unitOfWork;
        }

        private static long?[] Links(UnitOfWork unitOfWork, string table)
        {
            // The table name goes into the SQL text, so only the two fixed table names are passed;
            // the values are nullable so that cleared links read back as null.
            return unitOfWork.ExecuteQuery<long?>($"SELECT RevisionViolation_Id FROM {table} ORDER BY Id").ToArray();
        }

        [Fact]
        public void GetViolations()
        {
            using (var unitOfWork = OpenWithViolations())
            {
                var violations = new RevisionViolationDAO(unitOfWork);

                Assert.Equal(2, violations.GetById(3).RevisionResult.Id);
                // Get takes a result Id; violation 3 belongs to result 2 and is left out.
                Assert.Equal(new long[] { 1, 2 }, violations.Get(1).Select(x => x.Id).OrderBy(x => x));
            }
        }

        [Fact]
        public void NextNumber()
        {
            // Current is set before the units of work are opened, and GetNextNumber is expected to
            // read these codes.
            Current.RegionCode = "77";
            Current.InspectorateCode = 5;
            using (var unitOfWork = SqlServerStandIn.Open())
            {
                var violations = new RevisionViolationDAO(unitOfWork);
                // With no stored violations the expected first number is 7700500000001.
                Assert.Equal(7700500000001, violations.GetNextNumber());
            }
            using (var unitOfWork = OpenWithViolations())
            {
                var violations = new RevisionViolationDAO(unitOfWork);

                // 7800500000099 is of another region and does not count.
                Assert.Equal(7700500000008, violations.GetNextNumber());
                // Given a floor, the next number is one past the larger of the floor and the
                // highest stored number: 7700500000002 is below the stored 7700500000007, giving
                // 8, and 7700500000100 is above it, giving 101.
                Assert.Equal(7700500000008, violations.GetNextNumber(7700500000002));
                Assert.Equal(7700500000101, violations.GetNextNumber(7700500000100));
            }
        }

        [Fact]
        public void DeleteUnlinksPrescriptionAndCase()
        {
            using (var unitOfWork = OpenWithViolations())
            {
                var violations = new RevisionViolationDAO(unitOfWork);

                // Plain Delete writes straight away, so ExecuteQuery sees the changes without
                // SaveChanges.
                violations.Delete(violations.GetById(1));

                Assert.Equal(new long[] { 2, 3 }, unitOfWork.ExecuteQuery<long>("SELECT Id FROM RevisionViolationSet ORDER BY Id"));
                // Prescription 1 and case 1 pointed at violation 1 and now have a null link, while
                // prescription 2 still points at violation 2.
                Assert.Equal(new long?[] { null, 2 }, Links(unitOfWork, "OperationSet_AdministrativePrescription"));
                Assert.Equal(new long?[] { null }, Links(unitOfWork, "OperationSet_AdministrativeViolation"));
            }
        }

        [Fact]
        public void WebDeleteWaitsForTheCommit()
        {
            using (var unitOfWork = OpenWithViolations())
            {
                var violations = new RevisionViolationWebDAO(unitOfWork);

                violations.Delete(violations.GetById(2));
                // Before SaveChanges the table still shows both links.
                Assert.Equal(new long?[] { 1, 2 }, Links(unitOfWork, "OperationSet_AdministrativePrescription"));
                unitOfWork.SaveChanges();

                Assert.Equal(new long[] { 1, 3 }, unitOfWork.ExecuteQuery<long>("SELECT Id FROM RevisionViolationSet ORDER BY Id"));
                // After the commit violation 2 is gone and only the link of prescription 2 is
                // cleared.
                Assert.Equal(new long?[] { 1, null }, Links(unitOfWork, "OperationSet_AdministrativePrescription"));
                Assert.Equal(new long?[] { 1 }, Links(unitOfWork, "OperationSet_AdministrativeViolation"));
            }
        }
    }
}
