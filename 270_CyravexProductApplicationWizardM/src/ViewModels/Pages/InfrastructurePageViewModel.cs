/*
 * Backs the infrastructure page, where the user sets how many controllers the wizard creates and
 * sees the list of equipment units. The controller count is read and written straight through to
 * the shared wizard model. The unit list is rebuilt as a new collection on construction and on
 * each Update. A command opens the equipment identifier module for the current device.
 */
using Cyravex.ApplicationWizard.Data.EquipmentIdentifier;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.ViewModels.Components;
using Cyravex.Product.ApplicationWizard.Mvvm;
using System.Collections.ObjectModel;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.ViewModels.Pages;

internal class InfrastructurePageViewModel : PageViewModel
{
    #region private members

    private readonly IReadOnlyDevice _device;
    private readonly INavigationService _navigationService;
    private readonly ApplicationWizardModel _model;

    #endregion

    #region constructor

    public InfrastructurePageViewModel(ApplicationWizardModel model, INavigationService navigationService, IReadOnlyDevice device)
    {
        _model = model;
        _navigationService = navigationService;
        _device = device;

        UpdateEquipmentTags(model);

        NavigateToEquipmentIdentifierCommand = new PluginDelegateCommand(NavigateToEquipmentIdentifierModule);
    }

    private void UpdateEquipmentTags(ApplicationWizardModel model)
    {
        // Drops the placeholder "none" unit by comparing Guids, so only real units are listed.
        var equipmentTags = model.GetEquipmentUnits().Where(u => u.Guid != EquipmentTagProvider.NoneUnitTag.Guid);
        // A new collection instance replaces the old one, so a binding only sees it after a change
        // notification for EquipmentTags, which Update raises.
        EquipmentTags = new ObservableCollection<EquipmentTagViewModel>(equipmentTags.Select(t => new EquipmentTagViewModel(t)));
    }

    #endregion

    #region public properties

    public override string Description => "";
    public override string Header => new ProgramText("ApplicationWizard.Infrastructure").Text;
    public ProgramText NumberOfControllersText { get; } = new("ApplicationWizard.Infrastructure.NumberOfControllers");
    public ProgramText NumberOfControllersDescriptionText { get; } = new("ApplicationWizard.Infrastructure.NumberOfControllers_Description ");
    public override string Title => new ProgramText("ApplicationWizard.Infrastructure.Title").Text;

    public int NumberOfControllers
    {
        get => _model.NumberOfControllers;
        set => _model.NumberOfControllers = value;
    }

    public ObservableCollection<EquipmentTagViewModel> EquipmentTags { get; private set; }

    public string Prefix => "=";

    public PluginCommand NavigateToEquipmentIdentifierCommand { get; }

    public override PageIcon Icon => PageIcon.Infrastructure;

    #endregion public properties

    #region public methods

    /// <summary>
    /// The tags must be rebuilt before their change is announced; otherwise bound views would
    /// re-read the previous collection.
    /// </summary>
    public override void Update()
    {
        OnPropertyChanged(nameof(NumberOfControllers));
        UpdateEquipmentTags(_model);
        OnPropertyChanged(nameof(EquipmentTags));
    }

    #endregion

    #region private methods
    /// <summary>
    /// The graph and parameter supplied by the command are ignored, and navigation always targets
    /// the device this page was built for.
    /// </summary>
    private void NavigateToEquipmentIdentifierModule(IGraph graph, object parameter)
    {
        _navigationService.Navigate(_device, ProgramModule.EquipmentIdentifier);
    }
    #endregion
}
