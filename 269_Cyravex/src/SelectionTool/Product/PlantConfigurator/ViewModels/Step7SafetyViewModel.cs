/*
 * Declares the Step7 Safety software-group options and inherits IsUpToDate and ShowDescription
 * from SoftwareGroupViewModelBase. It has four option properties, each tied by attribute to a
 * Step7Safety-prefixed option key. Unlike Step7ViewModel, it has no edition, software or
 * existing-SUS choices.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels;

public class Step7SafetyViewModel : SoftwareGroupViewModelBase
{
    public Step7SafetyViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel) : base(core, compositionModel)
    {

    }
    #region Properties

    [UserSelectionBoolOption("Step7SafetyAlreadyInUse")]
    public YesNoOptionViewModel AlreadyInUseOption { get; set; }

    [UserSelectionTextOption("Step7SafetyCurrentVersion", OptionStringDisplayTypes.DropDownList, false)]
    public TextOptionViewModel CurrentVersionOption { get; set; }

    /// <summary>
    /// ItemsControl display, the same display type used for the delivery type in each software
    /// group here.
    /// </summary>
    [UserSelectionTextOption("Step7SafetyDeliveryType", OptionStringDisplayTypes.ItemsControl, false)]
    public TextOptionViewModel DeliveryTypeOption { get; set; }

    [UserSelectionIntegerOption("Step7SafetyLicenseCount", NumberOptionDisplayTypes.Upbound)]
    public NumberOptionViewModel LicenseCountOption { get; set; }

    #endregion
}
