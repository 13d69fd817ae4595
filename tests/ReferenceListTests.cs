/*
 * Checks the create, read and delete path of two reference-list DAOs sharing one unit of work:
 * entities made by Create get Ids on SaveChanges, reads return the tracked instances, and
 * DeleteAndCommit removes a row from the table without a separate SaveChanges.
 */
using System.Linq;
using IS.DaldeNia.DAL.Revision;
using IS.DaldeNia.StandIn;
using Xunit;

namespace IS.DaldeNia.DAL.Revision.Tests
{
    public class ReferenceListTests
    {
        [Fact]
        public void CreateGetListAndDeleteAndCommit()
        {
            using (var unitOfWork = SqlServerStandIn.Open())
            {
                var laws = new RevisionLawDAO(unitOfWork);
                var objectTypes = new RevisionObjectTypeDAO(unitOfWork);
                var first = laws.Create();
                var second = laws.Create();
                objectTypes.Create();
                unitOfWork.SaveChanges();

                // Assert.Same shows that GetById hands back the instance tracked since Create, not
                // a new one.
                Assert.Same(second, laws.GetById(second.Id));
                Assert.Equal(new[] { first.Id, second.Id }, laws.GetAll().Select(x => x.Id));
                Assert.Single(objectTypes.GetAll());

                laws.DeleteAndCommit(first.Id);
                Assert.Equal(new[] { second.Id }, unitOfWork.ExecuteQuery<long>("SELECT Id FROM RevisionLawSet"));
            }
        }
    }
}
