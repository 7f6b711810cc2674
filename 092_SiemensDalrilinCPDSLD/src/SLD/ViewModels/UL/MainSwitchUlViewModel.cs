// Missing type of this part, written from its callers (089's MainSwitchConfigHelper and MainSwitchCreator): the UL main
// switch diagram.
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.Common;

namespace Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.UL
{
    public class MainSwitchUlViewModel : MainSwitchSldViewModel
    {
        public MainSwitchUlViewModel(InfeedUlModel infeed, ICpdService cpdService, IReadOnlyDevice mainSwitchDevice = null)
        {
            CreateComponents(new UlInfeedComponentCreator(cpdService, infeed), mainSwitchDevice);
        }
    }
}
