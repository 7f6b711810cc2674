/*
 * Contract that supplies DC-link-related data for one axis id. It gives power data, dimensioning
 * spec data, and an installation altitude as a whole number.
 */
using Shared.Axis.DomainServices.IAxisDomainServicesImplementation;
using Shared.DCLink.DomainServices.Interfaces;

namespace Shared.Axis.Infrastructure.Factories
{
    public interface IAxisDataForDcLinkFactory
    {
        AxisDataForDcLinkPower GetAxisDataForDcLink(string axisId);

        int GetInstallationAltitudeForCsm(string axisId);

        IAxisDataForDcLinkDimSpec GetDataForDcLinkDimSpec(string axisId);
    }
}
