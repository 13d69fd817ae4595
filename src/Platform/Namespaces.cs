// Namespaces that RevisionPlanViewNewDAO names in its usings and that hold nothing this library uses.
namespace IS.DaldeNia.Platform.DAL.Common.Criteria { }

namespace IS.DaldeNia.Platform.Common.ServicesStructures { }
