// Missing type of this part, written from its callers (UlInfeedComponentCreator, InfeedUlViewModel): the UL infeed's
// main switch (drawn with the taller UL breaker symbol).
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.Common;

namespace Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.UL
{
    internal class MainSwitchUlCircuitBreakerViewModel : MainSwitchCircuitBreakerViewModel
    {
        public MainSwitchUlCircuitBreakerViewModel(double left, double top, IMainSwitchUl mainSwitch, ICpdService cpdService)
            : base(left, top, mainSwitch, cpdService, SldConstants.CircuitBreakerUlHeightFactor)
        {
            CircuitBreakerIcon = new CircuitBreakerUnfusedUlIcon();
        }
    }
}
