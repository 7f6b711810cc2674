/*
 * Backs the settings page for one controller. It builds selectors for equipment unit, equipment
 * location, controller type, CPU and memory card, plus a power-supply sub-view-model. Each
 * selection is routed straight back into the shared ControllerModel through a setter callback. The
 * selector lists are seeded in the constructor from the controller's current values and are
 * brought back in line by Update, which keeps options and selections consistent after the wizard
 * model changes elsewhere. Header, Title and Icon are computed on every read from the controller's
 * name and selected type rather than stored.
 */
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.ViewModels.Components;
using Cyravex.Product.ApplicationWizard.Mvvm;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.ViewModels.Pages;

internal class ControllerPageViewModel : PageViewModel
{
    #region private members

    /// <summary>
    /// Kept so Update can re-read the current equipment unit and location lists; the other
    /// selectors take their options from Controller instead.
    /// </summary>
    private readonly ApplicationWizardModel _model;

    private readonly SelectorLogic _selectorLogic;

    /// <summary>
    /// Key prefix for looking up the localized label of each ControllerType value; the same prefix
    /// is passed on create and on update so the labels stay the same.
    /// </summary>
    private const string TypeEnumPrefix = "ApplicationWizard.Controller.Type";

    #endregion

    #region constructor

    public ControllerPageViewModel(
        ITranslatorFactory translator,
        ControllerModel controller,
        ApplicationWizardModel model)
    {
        _model = model;
        Controller = controller;
        // The selector logic must exist before any selector below is built, since every one of
        // them is created through it.
        _selectorLogic = new SelectorLogic(model, translator);

        // Each selector gets the current value as its initial selection and a callback that writes
        // a new choice into the controller model, so the page keeps no separate copy of the
        // selections.
        EquipmentUnits = _selectorLogic.CreateEquipmentUnits(controller.SelectedUnitTag, t => controller.SelectedUnitTag = t);
        EquipmentLocations = _selectorLogic.CreateEquipmentLocations(controller.SelectedLocationTag, t => controller.SelectedLocationTag = t);
        ControllerTypes = _selectorLogic.CreateEnumSelector(Controller.AvailableTypes, Controller.Type, a => controller.Type = a, TypeEnumPrefix);
        Cpus = _selectorLogic.CreateArticleSelector(controller.AvailableCpus, controller.Cpu, a => controller.Cpu = a);
        MemoryCards = _selectorLogic.CreateArticleSelector(controller.AvailableMemoryCards, controller.MemoryCard, a => controller.MemoryCard = a);

        // The power supply gets its own view model over controller.PowerSupply, and Update
        // forwards to it.
        PowerSupplySelector = new PowerSupplySelectorViewModel(controller.PowerSupply, model, translator);
    }

    #endregion

    #region public properties
    
    public ControllerModel Controller { get; }
    public Selector<EnumViewModel<ControllerType>> ControllerTypes { get; }
    public Selector<ArticleViewModel> Cpus { get; }
    public ProgramText CpuDescriptionText { get; } = new("ApplicationWizard.Controller.CPU_Description");
    public ProgramText CpuText { get; } = new("ApplicationWizard.Controller.CPU");
    public override string Description => "";
    public Selector<EquipmentTagViewModel> EquipmentLocations { get; }
    public ProgramText EquipmentIdentifierLocationDescriptionText { get; } = new("ApplicationWizard.Controller.EquipmentIdentifier.Location_Description");
    public ProgramText EquipmentIdentifierLocationText { get; } = new("ApplicationWizard.Controller.EquipmentIdentifier.Location");
    public ProgramText EquipmentIdentifierText { get; } = new("ApplicationWizard.Controller.EquipmentIdentifier");
    public Selector<EquipmentTagViewModel> EquipmentUnits { get; }
    public ProgramText EquipmentIdentifierUnitDescriptionText { get; } = new("ApplicationWizard.Controller.EquipmentIdentifier.Unit_Description");
    public ProgramText EquipmentIdentifierUnitText { get; } = new("ApplicationWizard.Controller.EquipmentIdentifier.Unit");
    /// <summary>
    /// Reflects the current controller name on each read, so the page header follows renames.
    /// </summary>
    public override string Header => Name;
    /// <summary>
    /// The first entry in the type list maps to the central-controller icon and any other selection
    /// to the distributed one; First() needs at least one entry in Values.
    /// </summary>
    public override PageIcon Icon => ControllerTypes.Selected != ControllerTypes.Values.First() ? PageIcon.DistributedController : PageIcon.CentralController;
    public Selector<ArticleViewModel> MemoryCards { get; }
    public ProgramText MemoryCardDescriptionText { get; } = new("ApplicationWizard.Controller.MemoryCard_Description");
    public ProgramText MemoryCardText { get; } = new("ApplicationWizard.Controller.MemoryCard");
    public string Name
    {
        get => Controller.Name;
        set => Controller.Name = value;
    }
    public ProgramText NameDescriptionText { get; } = new("ApplicationWizard.Controller.Name_Description");
    public ProgramText NameText { get; } = new("ApplicationWizard.Controller.Name");
    public ProgramText PowerSupplyAutoCreateDescriptionText { get; } = new("ApplicationWizard.Controller.PowerSupply.AutoCreate_Description");
    public ProgramText PowerSupplyAutoCreateText { get; } = new("ApplicationWizard.Controller.PowerSupply.AutoCreate");
    public ProgramText PowerSupplyConcurrencyFactorDescriptionText { get; } = new("ApplicationWizard.Controller.PowerSupply.ConcurrencyFactor_Description");
    public ProgramText PowerSupplyConcurrencyFactorText { get; } = new("ApplicationWizard.Controller.PowerSupply.ConcurrencyFactor");
    public ProgramText PowerSupplyEquipmentIdentifierLocationDescriptionText { get; } = new("ApplicationWizard.Controller.PowerSupply.EquipmentIdentifier.Location_Description");
    public ProgramText PowerSupplyEquipmentIdentifierLocationText { get; } = new("ApplicationWizard.Controller.PowerSupply.EquipmentIdentifier.Location");
    public ProgramText PowerSupplyEquipmentIdentifierText { get; } = new("ApplicationWizard.Controller.PowerSupply.EquipmentIdentifier");
    public ProgramText PowerSupplyEquipmentIdentifierUnitDescriptionText { get; } = new("ApplicationWizard.Controller.PowerSupply.EquipmentIdentifier.Unit_Description");
    public ProgramText PowerSupplyEquipmentIdentifierUnitText { get; } = new("ApplicationWizard.Controller.PowerSupply.EquipmentIdentifier.Unit");
    public ProgramText PowerSupplyInputVoltageDescriptionText { get; } = new("ApplicationWizard.Controller.PowerSupply.InputVoltage_Description");
    public ProgramText PowerSupplyInputVoltageText { get; } = new("ApplicationWizard.Controller.PowerSupply.InputVoltage");
    public ProgramText PowerSupplyNameDescriptionText { get; } = new("ApplicationWizard.Controller.PowerSupply.Name_Description");
    public ProgramText PowerSupplyNameText { get; } = new("ApplicationWizard.Controller.PowerSupply.Name");
    public PowerSupplySelectorViewModel PowerSupplySelector { get; }
    public ProgramText PowerSupplyProductLineDescriptionText { get; } = new("ApplicationWizard.Controller.PowerSupply.ProductLine_Description");
    public ProgramText PowerSupplyProductLineText { get; } = new("ApplicationWizard.Controller.PowerSupply.ProductLine");
    /// <summary>
    /// Substitutes the controller name for the {0} placeholder in the translated title, e.g. a text
    /// "Controller {0}" with Name "PLC1" gives "Controller PLC1".
    /// </summary>
    public override string Title => new ProgramText("ApplicationWizard.Controller.Title").Text.Replace("{0}",Name);
    public ControllerType Type
    {
        get => Controller.Type;
        set => Controller.Type = value;
    }
    public ProgramText TypeDescriptionText { get; } = new("ApplicationWizard.Controller.Type_Description");
    public ProgramText TypeText { get; } = new("ApplicationWizard.Controller.Type");

    #endregion public properties

    #region public methods

    /// <summary>
    /// Re-syncs each selector with the controller's current options and selection, in the same
    /// order they were created, then refreshes the power-supply selector.
    /// </summary>
    public override void Update()
    {
        _selectorLogic.UpdateEnumSelector(ControllerTypes, Controller.AvailableTypes, Controller.Type, TypeEnumPrefix);
        _selectorLogic.UpdateArticleSelector(Cpus, Controller.AvailableCpus, Controller.Cpu);
        _selectorLogic.UpdateArticleSelector(MemoryCards, Controller.AvailableMemoryCards, Controller.MemoryCard);
        // Unit and location options are re-read from the wizard model here, so tags added
        // elsewhere appear after an update.
        _selectorLogic.UpdateEquipmentTagSelector(EquipmentUnits, _model.GetEquipmentUnits(), Controller.SelectedUnitTag);
        _selectorLogic.UpdateEquipmentTagSelector(EquipmentLocations, _model.GetEquipmentLocations(), Controller.SelectedLocationTag);
        PowerSupplySelector.Update();
        // A null property name signals, under the INotifyPropertyChanged convention, that all
        // properties changed, which also refreshes the computed Header, Title and Icon.
        OnPropertyChanged(null);
    }

    #endregion
}
