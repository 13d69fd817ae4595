-- Part of the SQL Server stand-in: the tables, views and function source that the model and the
-- DAOs' SQL use, in SQLite. Columns beside the model's are read only by the views.
CREATE TABLE InspectorateSet (Id integer primary key, Code int NOT NULL, Name nvarchar);
CREATE TABLE InspectorSet (Id integer primary key, Inspectorate_Id bigint);

CREATE TABLE RevisionTypeSet (Id integer primary key, Name nvarchar);
CREATE TABLE RevisionRegisterStateSet (Id integer primary key, Name nvarchar);
CREATE TABLE RevisionNotificationTypeSet (Id integer primary key, Name nvarchar, IsActive bit NOT NULL);
CREATE TABLE RevisionFoundationSet (Id integer primary key);
CREATE TABLE RevisionLawSet (Id integer primary key);
CREATE TABLE RevisionPersonTypeSet (Id integer primary key);
CREATE TABLE RevisionObjectTypeSet (Id integer primary key);
CREATE TABLE RevisionOfficialPersonTypeSet (Id integer primary key);
CREATE TABLE RevisionAddressTypeSet (Id integer primary key);
CREATE TABLE ERPPlanRegularSet (Id integer primary key);

CREATE TABLE RevisionPlanSet (Id integer primary key, Inspector_Id bigint, Number nvarchar, MessageId nvarchar,
    IsExecuted bit NOT NULL DEFAULT 0, IsApproved bit NOT NULL DEFAULT 0, IsSended bit, Status int, ERPChanged bit, Year int);

CREATE TABLE RevisionSet (Id integer primary key, Inspector_Id bigint, RevisionType_Id bigint, RevisionFoundation_Id bigint,
    RevisionLaw_Id bigint, RevisionPersonType_Id bigint, RevisionRegisterState_Id bigint, RevisionNotificationType_Id bigint,
    RevisionPlan_Id bigint, NumberERP nvarchar, MessageId nvarchar, IsSended bit, Status int, ERPChanged bit,
    PersonNumber bigint, StartDate datetime, OrderDate datetime, UpdateTimestamp bigint);

-- UpdateTimestamp stands in for SQL Server's rowversion: every insert and update raises it.
CREATE TRIGGER RevisionSet_Inserted AFTER INSERT ON RevisionSet BEGIN
    UPDATE RevisionSet SET UpdateTimestamp = (SELECT IFNULL(MAX(UpdateTimestamp), 0) + 1 FROM RevisionSet) WHERE Id = NEW.Id;
END;
CREATE TRIGGER RevisionSet_Updated AFTER UPDATE ON RevisionSet BEGIN
    UPDATE RevisionSet SET UpdateTimestamp = (SELECT IFNULL(MAX(UpdateTimestamp), 0) + 1 FROM RevisionSet) WHERE Id = NEW.Id;
END;

CREATE TABLE RevisionResultSet (Id integer primary key, Revision_Id bigint NOT NULL, IsHasResult bit,
    rGuidErp uniqueidentifier, NumberGUIDERP uniqueidentifier, MessageId nvarchar, Status int, ERPChanged bit);
CREATE TABLE RevisionViolationSet (Id integer primary key, RevisionResult_Id bigint NOT NULL, Number bigint, ERPChanged bit);
CREATE TABLE RevisionViolationPreceptSet (Id integer primary key, RevisionViolation_Id bigint NOT NULL);
CREATE TABLE RevisionReasonSet (Id integer primary key, Revision_Id bigint NOT NULL);
CREATE TABLE RevisionRepresentativeSet (Id integer primary key, RevisionResult_Id bigint NOT NULL);
CREATE TABLE RevisionOfficialPersonSet (Id integer primary key, Revision_Id bigint NOT NULL, InvolvedAsResult bit, GuidErp uniqueidentifier);
CREATE TABLE ERPPlanRegularViolationSet (Id integer primary key, RevesionResult_Id bigint NOT NULL, IdViolationSentERP int NOT NULL);
CREATE TABLE RevisionEfficiencyEstimationSet (Id integer primary key, [Index] nvarchar, Inspectorate_Id bigint);

CREATE TABLE OperationSet_AdministrativePrescription (Id integer primary key, RevisionViolation_Id bigint,
    PrescriptionSerie nvarchar, PrescriptionNumber nvarchar);
CREATE TABLE OperationSet_AdministrativeViolation (Id integer primary key, RevisionViolation_Id bigint,
    ProtocolSerie nvarchar, ProtocolNumber nvarchar);
CREATE TABLE AdministrationViolationDecisionSet (Id integer primary key, AdministrativeViolation_Id bigint,
    ResolutionSerie nvarchar, ResolutionNumber nvarchar, ActivateDate datetime);

-- What fnGetAttractionRisk(inspectorate, year) returns: the persons at risk of an inspectorate in a year.
CREATE TABLE AttractionRiskSet (Id integer primary key, Attraction_Id bigint NOT NULL, Inspectorate_Id bigint, Year int NOT NULL);

-- An inspection is scheduled when it belongs to a plan.
CREATE VIEW vwRevisionScheduled AS
    SELECT r.Id, r.RevisionPlan_Id IS NOT NULL AS IsScheduled, r.PersonNumber, i.Inspectorate_Id, r.StartDate, r.OrderDate, r.RevisionPlan_Id
    FROM RevisionSet r LEFT JOIN InspectorSet i ON i.Id = r.Inspector_Id;
CREATE VIEW vwRevisionUnscheduled AS
    SELECT r.Id, r.RevisionPlan_Id IS NOT NULL AS IsScheduled, r.PersonNumber, i.Inspectorate_Id, r.StartDate, r.RevisionPlan_Id
    FROM RevisionSet r LEFT JOIN InspectorSet i ON i.Id = r.Inspector_Id;
CREATE VIEW vwRevisionPlan AS
    SELECT rp.Id, i.Inspectorate_Id, rp.Year FROM RevisionPlanSet rp LEFT JOIN InspectorSet i ON i.Id = rp.Inspector_Id;
CREATE VIEW vwRevisionExport AS
    SELECT Id, UpdateTimestamp FROM RevisionSet;
