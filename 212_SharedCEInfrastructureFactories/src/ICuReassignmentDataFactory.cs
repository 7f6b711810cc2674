/*
 * Contract for producing control unit reassignment data for one control electronics group.
 */
using Shared.CE.DomainModel;
using Shared.CE.DomainServices;

namespace Shared.CE.Infrastructure.Factories;

public interface ICuReassignmentDataFactory
{
    IEnumerable<CuReassignmentData> Create(string controlElectronicsGroupId);
}
