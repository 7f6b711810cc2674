/*
 * Declares the WinCC software-group options on top of SoftwareGroupViewModelBase, which supplies
 * IsUpToDate and ShowDescription. Its option set mirrors Step7ViewModel with WinCc-prefixed keys.
 * It drops the existing-SUS drop-down and adds a yes/no for selecting an engineering system.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels;

public class WinCcViewModel : SoftwareGroupViewModelBase
{
    #region Construction
    public WinCcViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel) : base(core, compositionModel)
    {

    }
    #endregion

    #region Properties

    /// <summary>
    /// Option keys are plain string literals, so the compiler does not catch a misspelt key.
    /// </summary>
    [UserSelectionBoolOption("WinCcAlreadyInUse")]
    public YesNoOptionViewModel AlreadyInUseOption { get; set; }

    [UserSelectionTextOption("WinCcCurrentEdition", OptionStringDisplayTypes.DropDownList, false)]
    public TextOptionViewModel CurrentEditionOption { get; set; }

    [UserSelectionTextOption("WinCcCurrentSoftware", OptionStringDisplayTypes.DropDownList, false)]
    public TextOptionViewModel CurrentSoftwareOption { get; set; }

    [UserSelectionTextOption("WinCcCurrentVersion", OptionStringDisplayTypes.DropDownList, false)]
    public TextOptionViewModel CurrentVersionOption { get; set; }

    /// <summary>
    /// Delivery type uses ItemsControl display, while the current-installation choices above use
    /// DropDownList.
    /// </summary>
    [UserSelectionTextOption("WinCcDeliveryType", OptionStringDisplayTypes.ItemsControl, false)]
    public TextOptionViewModel DeliveryTypeOption { get; set; }

    [UserSelectionIntegerOption("WinCcLicenseCount", NumberOptionDisplayTypes.Upbound)]
    public NumberOptionViewModel LicenseCountOption { get; set; }

    /// <summary>
    /// Yes/no option with no counterpart in the other software-group view models shown.
    /// </summary>
    [UserSelectionBoolOption("WinCcSelectEngineeringSystem")]
    public YesNoOptionViewModel SelectEngineeringSystemOption { get; set; }
    #endregion
}
