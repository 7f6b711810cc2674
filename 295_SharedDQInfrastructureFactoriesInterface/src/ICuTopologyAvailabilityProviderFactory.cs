using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DQ.Infrastructure.Factories.Interfaces;

/// <summary>
/// Builds the DRIVE-CLiQ topology availability (the blocking error messages) of a control unit
/// (null for an unknown device or one without a group).
/// </summary>
public interface ICuTopologyAvailabilityProviderFactory
{
    ITopologyAvailabilityProviderForDQ Create(string deviceId);
}
