/*
 * View model for one load feeder list entry. It exposes a text name and seven yes/no options, each
 * tagged with a selection key. Three derived display flags combine those options with the assigned
 * option. OnOptionChanged re-announces the flags whenever an option changes, so that bound views
 * read them again.
 */
using System.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.ViewModels;

internal class LoadFeederViewModel : ListElementViewModel
{
    public LoadFeederViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel) : base(core, listElementModel)
    {
    }

    [UserSelectionTextOption("LoadFeeder.DisplayName")]
    public TextOptionViewModel DisplayName { get; set; }

    [UserSelectionBoolOption("LoadFeeder.HasLinkModule")]
    public YesNoOptionViewModel HasLinkModule { get; set; }

    [UserSelectionBoolOption("LoadFeeder.SeparateLayout")]
    public YesNoOptionViewModel RequiresSeparateLayout { get; set; }

    [UserSelectionBoolOption("LoadFeeder.Derating80Percent")]
    public YesNoOptionViewModel RequiresDerating80Percent { get; set; }

    [UserSelectionBoolOption("LoadFeeder.HasIntegratedLinkModule")]
    public YesNoOptionViewModel HasIntegratedCableConnector { get; set; }

    [UserSelectionBoolOption("LoadFeeder.IsSinglePole")]
    public YesNoOptionViewModel IsSinglePole { get; set; }

    [UserSelectionBoolOption("LoadFeeder.IsAssignable")]
    public YesNoOptionViewModel IsAssignable { get; set; }

    [UserSelectionBoolOption("LoadFeeder.IsAssigned")]
    public YesNoOptionViewModel IsAssigned { get; set; }

    /// <summary>
    /// True only when the feeder is assigned and none of separate layout, link module or integrated
    /// connector is checked. For example, assigned with all three unchecked gives true, but
    /// checking link module gives false.
    /// </summary>
    public bool ShowLinkModuleInfo => !RequiresSeparateLayout.YesChecked && !HasLinkModule.YesChecked && IsAssigned.YesChecked &&
                                      !HasIntegratedCableConnector.YesChecked;

    /// <summary>
    /// Both options must be checked.
    /// </summary>
    public bool ShowSeparateLayoutInfo => RequiresSeparateLayout.YesChecked && IsAssigned.YesChecked;

    /// <summary>
    /// Shown only for assigned feeders that also need derating.
    /// </summary>
    public bool ShowDerating80PercentInfo => RequiresDerating80Percent.YesChecked && IsAssigned.YesChecked;

    /// <summary>
    /// The base handling runs first, and then PropertyChanged is raised for all three derived
    /// flags. They have no backing fields of their own, so without this step views bound to them
    /// would keep stale values.
    /// </summary>
    protected override void OnOptionChanged(object sender, PropertyChangedEventArgs e)
    {
        base.OnOptionChanged(sender, e);

        OnPropertyChanged(nameof(ShowLinkModuleInfo));
        OnPropertyChanged(nameof(ShowSeparateLayoutInfo));
        OnPropertyChanged(nameof(ShowDerating80PercentInfo));
    }
}
