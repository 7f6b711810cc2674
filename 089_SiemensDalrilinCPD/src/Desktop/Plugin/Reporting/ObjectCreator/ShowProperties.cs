/*
 * Decides whether a feeder's properties may be shown in a report. It requires the control group to
 * pass its status check and the load to validate as Ok. The UL check takes the group's first
 * electrical load. The IEC check uses the feeder's associated load and also requires that no
 * devices are missing.
 */
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Common;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Reporting.ObjectCreator
{
    internal class ShowProperties
    {
        private readonly ICpdService m_Cpdservice;
        private readonly IStatusCalculationService m_StatusCalculationService;

        public ShowProperties(ICpdService cpdservice, IStatusCalculationService statusCalculationService)
        {
            m_Cpdservice = cpdservice;
            m_StatusCalculationService = statusCalculationService;
        }

        public bool IsVisibleUl(IReadOnlyGroup feederGroup)
        {
            // FirstOrDefault gives null when the group has no electrical loads, and that null goes
            // to the validator as is.
            var feederLoad = m_Cpdservice.CpdDataProvider.MainCircuitEnvironmentUl.GetElectricalLoads(feederGroup).FirstOrDefault();
            var controlGroupStatus = ControlDeviceStatus.CheckIfControlsGroupIsOk(m_StatusCalculationService, feederGroup);

            return controlGroupStatus && m_Cpdservice.LoadValidator.Validate(feederLoad) == LoadStatus.Ok;
        }

        public bool IsVisibleIec(IReadOnlyGroup feederGroup, IFeederIec feeder)
        {
            var groupAvailable = !m_Cpdservice.CpdDataProvider.HasFeederMissingDevices(feeder);

            // The && chain stops at the first false check, so the status and load checks run only
            // when no devices are missing.
            return groupAvailable
                && ControlDeviceStatus.CheckIfControlsGroupIsOk(m_StatusCalculationService, feederGroup)
                && m_Cpdservice.LoadValidator.Validate(feeder.AssociatedLoad) == LoadStatus.Ok;
        }
    }
}
