/*
 * View model for the accessory page where a base unit and an optional energy transformer are
 * chosen. Each option property carries an attribute that gives its option key and display style.
 * Any option change goes through OnOptionChanged, which also re-announces the computed MLFB enable
 * flag so bound controls re-read it. Page validity does not look at these properties. It reads the
 * current strings straight from Core.Model under the page key "Page".
 */
using System.ComponentModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.EnergyTransformerSelector.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.EnergyTransformerSelector.ViewModels;

internal class EnergyTransformerSelectorPageViewModel : AccessorySelectorPageViewModelBase
{
    public EnergyTransformerSelectorPageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel)
        : base(core, compositionModel, true)
    {
    }

    [UserSelectionTextOption("BaseUnit", OptionStringDisplayTypes.Button, false)]
    public TextOptionViewModel BaseUnitOption { get; set; }

    [UserSelectionIntegerOption("CableLength", NumberOptionDisplayTypes.Buttons)]
    public NumberOptionViewModel CableLengthOption { get; set; }

    [UserSelectionTextOption("ConnectionType", OptionStringDisplayTypes.Image, false)]
    public TextOptionViewModel ConnectionTypeOption { get; set; }

    [UserSelectionTextOption("EnergyTransformerEnable", OptionStringDisplayTypes.Images, false)]
    public TextOptionViewModel EnergyTransformerEnableOption { get; set; }

    [UserSelectionTextOption("EnergyTransformerMlfb", OptionStringDisplayTypes.PopupItemsWithList, false)]
    public TextOptionViewModel EnergyTransformerMlfbOption { get; set; }

    /// <summary>
    /// Computed on every read with no backing field. Only the explicit notification in
    /// OnOptionChanged tells bindings that it may have changed.
    /// </summary>
    public bool IsEnergyTransformerMlfbOptionEnabled
    {
        // Enabled only when the MLFB option offers at least one available value. An empty list
        // disables it.
        get { return EnergyTransformerMlfbOption.AvailableValues.Any(); }
    }

    [UserSelectionTextOption("MeasurementAccuracy", OptionStringDisplayTypes.Image, false)]
    public TextOptionViewModel MeasurementAccuracyOption { get; set; }

    [UserSelectionTextOption("PrimaryCableDiameter", OptionStringDisplayTypes.Image, false)]
    public TextOptionViewModel PrimaryCableDiameterOption { get; set; }

    [UserSelectionIntegerOption("PrimaryCurrent", NumberOptionDisplayTypes.Buttons)]
    public NumberOptionViewModel PrimaryCurrentOption { get; set; }

    [UserSelectionTextOption("SecondaryCableDiameter", OptionStringDisplayTypes.Image, false)]
    public TextOptionViewModel SecondaryCableDiameterOption { get; set; }

    [UserSelectionTextOption("SecondaryCurrent", OptionStringDisplayTypes.Images, false)]
    public TextOptionViewModel SecondaryCurrentOption { get; set; }

    protected override void OnOptionChanged(object sender, PropertyChangedEventArgs e)
    {
        // Base handling runs first. The flag is then raised on every option change, whatever
        // property changed.
        base.OnOptionChanged(sender, e);
        RaisePropertyChanged(nameof(IsEnergyTransformerMlfbOptionEnabled));
    }

    public override bool IsSelectionValid
    {
        get
        {
            // All three values come from the model page "Page", not from the bound option
            // properties above.
            var baseUnitOption = StructureHelper.GetStringOnPage(Core.Model, "Page", "BaseUnit");
            var energyTransformerEnableOption = StructureHelper.GetStringOnPage(Core.Model, "Page", "EnergyTransformerEnable");
            var energyTransformerMlfbOption = StructureHelper.GetStringOnPage(Core.Model, "Page", "EnergyTransformerMlfb");

            // A base unit must always be chosen.
            var baseUnitValueIsValid = baseUnitOption.HasValue;
            // The transformer part holds when Enable equals the No identifier, or when an MLFB is
            // set. For example, Enable = Yes with no MLFB makes the page invalid even with a base
            // unit. Any Enable value other than the No identifier requires an MLFB.
            var energyTransformerValueIsValid = energyTransformerEnableOption.Value == "EnergyTransformerSelector.EnergyTransformerEnable.No" ||
                                                energyTransformerMlfbOption.HasValue;

            return baseUnitValueIsValid && energyTransformerValueIsValid;
        }
    }

    /// <summary>
    /// Title and description are returned as text identifiers, not display text.
    /// </summary>
    public override string PageTitleTextId
    {
        get { return "MDC.AccessoriesChooser.BaseUnitAndEnergyTransformer"; }
    }

    public override string PageDescriptionTextId
    {
        get { return "MDC.AccessoriesChooser.BaseUnitAndEnergyTransformer.Description"; }
    }
}
