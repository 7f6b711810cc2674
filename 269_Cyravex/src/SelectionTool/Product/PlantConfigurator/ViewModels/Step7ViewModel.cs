/*
 * Declares the Step7 software-group options on top of SoftwareGroupViewModelBase, which supplies
 * IsUpToDate and ShowDescription. Each property is bound by attribute to a Step7-prefixed option
 * key. The options are an already-in-use yes/no, four drop-down choices describing the existing
 * installation, an items-control delivery type and an upbound license count.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels;

public class Step7ViewModel : SoftwareGroupViewModelBase
{
    public Step7ViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel) : base(core, compositionModel)
    {

    }
    #region Properties

    [UserSelectionBoolOption("Step7AlreadyInUse")]
    public YesNoOptionViewModel AlreadyInUseOption { get; set; }

    [UserSelectionTextOption("Step7CurrentEdition", OptionStringDisplayTypes.DropDownList, false)]
    public TextOptionViewModel CurrentEditionOption { get; set; }

    [UserSelectionTextOption("Step7CurrentSoftware", OptionStringDisplayTypes.DropDownList, false)]
    public TextOptionViewModel CurrentSoftwareOption { get; set; }

    [UserSelectionTextOption("Step7CurrentVersion", OptionStringDisplayTypes.DropDownList, false)]
    public TextOptionViewModel CurrentVersionOption { get; set; }

    /// <summary>
    /// The only option of this kind among the software groups shown; the WinCC and Step7 Safety
    /// view models have no counterpart.
    /// </summary>
    [UserSelectionTextOption("Step7SusExisting", OptionStringDisplayTypes.DropDownList, false)]
    public TextOptionViewModel SusExistingOption { get; set; }

    [UserSelectionTextOption("Step7DeliveryType", OptionStringDisplayTypes.ItemsControl, false)]
    public TextOptionViewModel DeliveryTypeOption { get; set; }

    /// <summary>
    /// Integer option with the Upbound display type, matching the other license counts.
    /// </summary>
    [UserSelectionIntegerOption("Step7LicenseCount", NumberOptionDisplayTypes.Upbound)]
    public NumberOptionViewModel LicenseCountOption { get; set; }

    #endregion
}
