/*
 * Maps the application's entities onto existing tables. One convention names every table after its
 * class plus Set, and explicit fluent calls then set the relationships and two table names. A
 * static constructor switches off EF's initializer once for the type, before any instance is
 * built.
 */
using System.Data.Common;
using System.Data.Entity;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Common
{
    /// <summary>
    /// The application's unit of work: each entity on its table of the existing database, which
    /// EF neither creates nor checks.
    /// </summary>
    public class UnitOfWork : UnitOfWorkBase
    {
        static UnitOfWork()
        {
            Database.SetInitializer<UnitOfWork>(null);
        }

        public UnitOfWork(DbConnection connection, bool contextOwnsConnection = true)
            : base(connection, contextOwnsConnection)
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // For example, Revision is read from RevisionSet and Inspector from InspectorSet.
            modelBuilder.Types().Configure(x => x.ToTable(x.ClrType.Name + "Set"));

            modelBuilder.Entity<Inspector>().HasOptional(x => x.Inspectorate).WithMany().HasForeignKey(x => x.Inspectorate_Id);
            // No key property is named, so the link goes through a column EF names by convention,
            // Inspector_Id.
            modelBuilder.Entity<RevisionPlan>().HasOptional(x => x.Inspector).WithMany();
            modelBuilder.Entity<Core.Data.Revision>().HasOptional(x => x.RevisionPlan).WithMany().HasForeignKey(x => x.RevisionPlan_Id);
            // Required: each result belongs to exactly one revision, and EF's default for required
            // links also turns on cascade delete.
            modelBuilder.Entity<Core.Data.Revision>().HasMany(x => x.RevisionResult).WithRequired(x => x.Revision).HasForeignKey(x => x.Revision_Id);
            modelBuilder.Entity<Core.Data.Revision>().HasMany(x => x.RevisionOfficialPerson).WithRequired().HasForeignKey(x => x.Revision_Id);
            modelBuilder.Entity<RevisionViolation>().HasRequired(x => x.RevisionResult).WithMany().HasForeignKey(x => x.RevisionResult_Id);
            modelBuilder.Entity<RevisionEfficiencyEstimation>().HasOptional(x => x.Inspectorate).WithMany().HasForeignKey(x => x.Inspectorate_Id);
            // These explicit names win over the naming convention above.
            modelBuilder.Entity<AdministrativePrescription>().ToTable("OperationSet_AdministrativePrescription");
            modelBuilder.Entity<Core.Data.AdministrativeViolation>().ToTable("OperationSet_AdministrativeViolation");

            // No mapped class navigates to these types, so they are registered here to put them in
            // the model and let Set<T>() reach them.
            modelBuilder.Entity<RevisionViolationPrecept>();
            modelBuilder.Entity<RevisionReason>();
            modelBuilder.Entity<RevisionRepresentative>();
            modelBuilder.Entity<RevisionObjectType>();
            modelBuilder.Entity<RevisionOfficialPersonType>();
            modelBuilder.Entity<RevisionAddressType>();
            modelBuilder.Entity<ERPPlanRegular>();
            modelBuilder.Entity<ERPPlanRegularViolation>();
        }
    }
}
