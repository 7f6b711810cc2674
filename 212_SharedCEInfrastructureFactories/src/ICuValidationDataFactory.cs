/*
 * Contract for building validation data for one control unit, given its id.
 */
using Shared.CE.DomainModel;
using Shared.CE.DomainServices;

namespace Shared.CE.Infrastructure.Factories;

public interface ICuValidationDataFactory
{
    CuValidationData Create(string controlUnitId);
}
