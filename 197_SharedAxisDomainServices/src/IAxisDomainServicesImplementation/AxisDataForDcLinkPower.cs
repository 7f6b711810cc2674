/*
 * Carries an axis name and id as one tuple, set only during initialization.
 */
using Shared.DCLink.DomainServices.Interfaces;

namespace Shared.Axis.DomainServices.IAxisDomainServicesImplementation;

public class AxisDataForDcLinkPower : IAxisDataForDcLinkPower
{
    public (string name, string id) AxisData { get; init; }
}
