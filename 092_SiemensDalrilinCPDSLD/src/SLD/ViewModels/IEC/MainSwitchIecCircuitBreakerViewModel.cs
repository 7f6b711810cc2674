// Missing type of this part, written from its callers (IecInfeedComponentCreator, InfeedIecViewModel): the IEC
// infeed's main switch.
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.Common;

namespace Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.IEC
{
    internal class MainSwitchIecCircuitBreakerViewModel : MainSwitchCircuitBreakerViewModel
    {
        public MainSwitchIecCircuitBreakerViewModel(double left, double top, IMainSwitchIec mainSwitch, ICpdService cpdService)
            : base(left, top, mainSwitch, cpdService, 1)
        {
            CircuitBreakerIcon = new InfeedCircuitBreakerIcon();
        }
    }
}
