// SystemPageViewModel: the "System" page of the network management and diagnostics configurator, where the user
// chooses between the management and the diagnostics system (the SystemChooser option).
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using TextOptionViewModel = Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels.TextOptionViewModel;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.ViewModels
{
    public class SystemPageViewModel : PageViewModelBase
    {
        public SystemPageViewModel(IUserSelectionConfiguratorCore core) : base(core, "System")
        { }

        public override string Description => null;

        [UserSelectionTextOptionAttribute("SystemChooser", OptionStringDisplayTypes.AlwaysVisible, false)]
        public TextOptionViewModel SystemChooserOption { get; set; }
    }
}
