using System.Linq;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.StandIn;
using Xunit;

namespace IS.DaldeNia.DAL.Revision.Tests
{
    public class EfficiencyEstimationTests
    {
        /// <summary>
        /// Built in memory, not loaded; it matches the seeded inspectorate only by Id 1.
        /// </summary>
        private static readonly Inspectorate North = new Inspectorate { Id = 1, Name = "Инспекция Северного округа" };

        // Inspectorate 1 has estimates 1.10, 1.2 and 2.1; estimate 1.1 has no inspectorate.
        private static UnitOfWork OpenWithEstimations()
        {
            var unitOfWork = SqlServerStandIn.Open();
            // Index is bracketed because INDEX is an SQL keyword; "1.10" is seeded so that text
            // ordering would misplace it.
            unitOfWork.ExecuteCommand(@"
                INSERT INTO InspectorateSet (Id, Code, Name) VALUES (1, 5, 'Инспекция Северного округа');
                INSERT INTO RevisionEfficiencyEstimationSet (Id, [Index], Inspectorate_Id) VALUES (1, '1.10', 1), (2, '1.2', 1), (3, '2.1', 1), (4, '1.1', NULL)");
            return unitOfWork;
        }

        [Fact]
        public void GetAllMergesHeadersSortsAndLabels()
        {
            using (var unitOfWork = OpenWithEstimations())
            {
                var estimations = new RevisionEfficiencyEstimationDAO(unitOfWork);

                var rows = estimations.GetAll(North);
                // Text sorting would put 1.10 before 1.2, so this asserts numeric order part by
                // part; the 1.1 row, which has no inspectorate, is left out.
                Assert.Equal(new[] { "1", "1.2", "1.10", "2", "2.1" }, rows.Select(x => x.Index));
                Assert.Equal(new[] { true, false, false, true, false }, rows.Select(x => x.IsHeader));
                Assert.Null(rows[0].Source);
                // Given an inspectorate, 1.2's source is expected to name it rather than carry the
                // catalog text.
                Assert.Equal("Статистические данные инспекции  Северного округа", rows[1].Source);

                var rowsWithoutInspectorate = estimations.GetAll(null);
                Assert.Equal(new[] { "1", "1.1", "2" }, rowsWithoutInspectorate.Select(x => x.Index));
                Assert.Equal("Ведомственная статистика", rowsWithoutInspectorate[1].Source);
                var region = new Inspectorate { Name = "Инспекция Центрального округа" };
                // With no inspectorate, the region argument supplies the name that row 1.1's
                // source then carries.
                Assert.Equal("Статистические данные инспекции  Центрального округа", estimations.GetAll(null, region)[1].Source);
            }
        }

        [Fact]
        public void GenerateHeaders()
        {
            using (var unitOfWork = SqlServerStandIn.Open())
            {
                // An empty database still yields one header per HeadersIndexes entry.
                var headers = new RevisionEfficiencyEstimationDAO(unitOfWork).GenerateHeaders();

                Assert.Equal(new[] { "1", "2" }, headers.Select(x => x.Index));
                Assert.All(headers, x => Assert.True(x.IsHeader));
            }
        }

        [Fact]
        public void GetByIndexFindsOrAdds()
        {
            using (var unitOfWork = OpenWithEstimations())
            {
                var estimations = new RevisionEfficiencyEstimationDAO(unitOfWork);

                Assert.Equal(2, estimations.GetByIndex("1.2", North).Id);
                // A null inspectorate matches only the row whose Inspectorate_Id is NULL.
                Assert.Equal(4, estimations.GetByIndex("1.1", null).Id);
                // North has no 1.1, so a new estimate is expected, with its Source filled from the
                // catalog.
                var added = estimations.GetByIndex("1.1", North);
                Assert.Equal("Ведомственная статистика", added.Source);
                unitOfWork.SaveChanges();

                Assert.Equal(1, unitOfWork.ExecuteQuery<long?>("SELECT Inspectorate_Id FROM RevisionEfficiencyEstimationSet WHERE Id = {0}", added.Id).Single());
                // Five rows are the four seeded plus the one added, so the two finds inserted
                // nothing.
                Assert.Equal(5, unitOfWork.ExecuteQuery<int>("SELECT COUNT(*) FROM RevisionEfficiencyEstimationSet").Single());
            }
        }
    }
}
