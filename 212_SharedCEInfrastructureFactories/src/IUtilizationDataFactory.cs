/*
 * Contract for building utilization data for one control unit, given its id.
 */
using Shared.CE.DomainModel;
using Shared.CE.DomainServices.Utilization;

namespace Shared.CE.Infrastructure.Factories;

public interface IUtilizationDataFactory
{
    UtilizationData Create(string controlUnitId);
}
