/*
 * Gathers everything an IEC electrical-load view model needs into one settable object, so a
 * constructor can take a single argument: the load model, its device, services, commands and
 * helpers. Every member is nullable and has no default. The power-socket configure view model
 * reads several of them with null-forgiving access, so callers must fill those members before
 * constructing it.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.FeatureFlags;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.ElectricalLoadBase
{
    public class ElectricalLoadIecViewModelArgs
    {
        public ElectricalLoadIecModel? ElectricalLoad { get; set; }
        public IReadOnlyDevice? LoadDevice { get; set; }
        public ICpdServiceContainer? Services { get; set; }
        public ICpdService? CpdService { get; set; }
        public IParamterizedCpdPluginCommand? SaveCommand { get; set; }
        public ICpdFeatureService? FeatureService { get; set; }
        public ILoadDataProviderIec? LoadDataProvider { get; set; }
        public IInfeedIecHelper? InfeedHelper { get; set; }

        public InfeedIecModel? Infeed { get; set; }
        public ICpdMainCircuitEnvironmentIec? MainCircuitEnvironmentIec { get; set; }
        public System.Windows.Input.ICommand? NavigateToAssociatedFeederCommand { get; set; }
        public IPluginCommandFactory? PluginCommandFactory { get; set; }
        public ISinamicsLoadHelper? SinamicsLoadHelper { get; set; }
        public ILoadIecValidator? LoadValidator { get; set; }

    }
}
