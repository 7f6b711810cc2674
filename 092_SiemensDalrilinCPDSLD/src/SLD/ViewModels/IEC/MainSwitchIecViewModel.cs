// Missing type of this part, written from its callers (089's MainSwitchConfigHelper and MainSwitchCreator): the IEC main
// switch diagram.
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.Common;

namespace Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.IEC
{
    public class MainSwitchIecViewModel : MainSwitchSldViewModel
    {
        public MainSwitchIecViewModel(InfeedIecModel infeed, ICpdService cpdService, IReadOnlyDevice mainSwitchDevice = null)
        {
            CreateComponents(new IecInfeedComponentCreator(cpdService, infeed), mainSwitchDevice);
        }
    }
}
