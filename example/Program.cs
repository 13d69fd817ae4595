/*
 * Builds the whole graph in memory first (a plan, its inspector and inspectorate, and two
 * revisions pointing at the plan), then stores it with one SaveChanges before any read. The reads
 * therefore see stored rows, and plan.Id is only meaningful after that save.
 */
using System;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Revision;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.StandIn;

// Puts a plan with two inspections into the SQL Server stand-in and reads them back.
using (var unitOfWork = SqlServerStandIn.Open())
{
    var inspectorate = new Inspectorate { Code = 5, Name = "Инспекция Северного округа" };
    var plans = new RevisionPlanDAO(unitOfWork);
    var revisions = new RevisionDAO(unitOfWork);

    var plan = plans.Create();
    plan.Number = "2026-1";
    plan.Inspector = new Inspector { Inspectorate = inspectorate };
    foreach (var number in new[] { "77005-001", "77005-002" })
    {
        var revision = revisions.Create();
        revision.NumberERP = number;
        // The plan and both revisions share one Inspector object, so a single inspector row is
        // stored for all three.
        revision.Inspector = plan.Inspector;
        revision.RevisionPlan = plan;
    }
    unitOfWork.SaveChanges();

    Console.WriteLine($"Inspections in plan {plan.Number}: {plans.GetRevisionCount(plan.Id)}");
    foreach (var inspectoratePlan in plans.GetByInspectorate(inspectorate))
    {
        Console.WriteLine($"Plan of {inspectorate.Name}: {inspectoratePlan.Number}");
    }
    foreach (var revision in revisions.GetByRevisionPlanId(plan.Id))
    {
        Console.WriteLine($"Inspection {revision.NumberERP} by {revision.Inspector.Inspectorate.Name}");
    }
}
