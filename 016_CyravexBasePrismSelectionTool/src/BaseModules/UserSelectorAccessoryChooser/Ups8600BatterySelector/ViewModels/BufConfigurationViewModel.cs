namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector.ViewModels;

using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Base.Text;
using Text;

/// <summary>
/// Represents the view model for a configuration of a buffer battery.
/// </summary>
public class BufConfigurationViewModel : BatteryConfigurationViewModel
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public BufConfigurationViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel, ITextAppComponent textAppComponent) : base(core, listElementModel, textAppComponent)
    {
    }

    /// <summary>
    /// returns the description constant <see cref="BatteryConfigurationViewModel.DescriptionConstant"/>.
    /// </summary>
    protected override string DescriptionConstant()
    {
        // The only override in this class: the option's label comes from this text key for the
        // actual buffer time in seconds, and all other behaviour comes from the base view model.
        return "PsuAssistant.Ups8600Page.BatteryConfiguration.ActualBufferTimeInSeconds";
    }
}
