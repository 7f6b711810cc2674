/*
 * Exposes the runtime-licensing choices of a composition as view-model properties. Each option
 * property carries an attribute giving its option key and, for number and text options, how it is
 * displayed. ShowDescription is a plain UI flag held in a local field and announced through
 * RaisePropertyChanged. The class adds no logic of its own; everything else comes from
 * CompositionViewModel and the option view-model types.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels;

public class RuntimeOptionViewModel : CompositionViewModel
{
    public RuntimeOptionViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel) : base(core, compositionModel)
    {

    }

    #region Properties

    [UserSelectionBoolOption("EnergySuiteOption")]
    public YesNoOptionViewModel EnergySuiteOption { get; set; }

    /// <summary>
    /// Integer option shown with the Upbound display type, the same display type used by NumberTags
    /// and by every license count in the software-group view models.
    /// </summary>
    [UserSelectionIntegerOption("NumberEnergyObjects", NumberOptionDisplayTypes.Upbound)]
    public NumberOptionViewModel NumberEnergyObjects { get; set; }

    [UserSelectionIntegerOption("NumberTags", NumberOptionDisplayTypes.Upbound)]
    public NumberOptionViewModel NumberTags { get; set; }

    [UserSelectionBoolOption("OpcUaOption")]
    public YesNoOptionViewModel OpcUaOption { get; set; }

    [UserSelectionBoolOption("ProDiagOption")]
    public YesNoOptionViewModel ProDiagOption { get; set; }

    [UserSelectionBoolOption("SimaticSafeKinematicsOption")]
    public YesNoOptionViewModel SimaticSafeKinematicsOption { get; set; }

    /// <summary>
    /// The third attribute argument is false on every text option in these files; this is the only
    /// option shown as a ListBox.
    /// </summary>
    [UserSelectionTextOption("SingleRuntimeLicenseOption", OptionStringDisplayTypes.ListBox, false)]
    public TextOptionViewModel SingleRuntimeLicenseOption { get; set; }

    [UserSelectionTextOption("SelectedDeliveryForm", OptionStringDisplayTypes.DropDownList, false)]
    public TextOptionViewModel SelectedDeliveryForm { get; set; }

    /// <summary>
    /// Starts false, so descriptions stay hidden until a caller sets it.
    /// </summary>
    private bool _showDescription = false;
    public bool ShowDescription
    {
        get
        {
            return _showDescription;
        }

        set
        {
            // The change is raised on every assignment, including one that leaves the value as it
            // was.
            _showDescription = value;
            RaisePropertyChanged(nameof(ShowDescription));
        }
    }

    #region Hinweis

    /// <summary>
    /// Declared with the Notification display type, unlike the selectable text options above it.
    /// </summary>
    [UserSelectionTextOption("ShowTagsNotification", OptionStringDisplayTypes.Notification, false)]
    public TextOptionViewModel ShowTagsNotification { get; set; }

    #endregion

    #endregion Properties
}
