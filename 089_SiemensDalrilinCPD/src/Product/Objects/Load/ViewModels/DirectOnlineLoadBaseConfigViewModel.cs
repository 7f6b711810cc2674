/*
 * Provides shared state and saving for direct-online load configurators: text identifiers written
 * straight into the load, a symbol view model, and a save command gated by its own Disabler.
 * Setters trim input and raise change notifications. Save validates first and executes the command
 * only while saving is enabled.
 */
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.FeatureFlags;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.SLD;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ViewModels;

public abstract class DirectOnlineLoadBaseConfigViewModel<TElectricalLoad> : LoadConfigViewModelBase<TElectricalLoad>
    where TElectricalLoad : ICpdElectricalLoad
{
    private SldConfigViewModel m_LoadTypeViewModel;
    /// <summary>
    /// While a DisableScope of this disabler is open, Save still validates but does not execute the
    /// save command.
    /// </summary>
    public Disabler SavingDisabler { get; } = new Disabler();

    [ShouldTriggerSave]
    public string SelectedManufacturer
    {
        get { return ElectricalLoad.Manufacturer; }
        // Whitespace is trimmed before storing, so " 1FK7 " is saved as "1FK7", and null stays
        // null.
        set { ElectricalLoad.Manufacturer = value?.Trim(); OnPropertyChanged(nameof(SelectedManufacturer)); }
    }

    [ShouldTriggerSave]
    public string SelectedOrderNumber
    {
        get { return ElectricalLoad.OrderNumber; }
        set { ElectricalLoad.OrderNumber = value?.Trim(); OnPropertyChanged(nameof(SelectedOrderNumber)); }
    }

    [ShouldTriggerSave]
    public string SelectedReferenceDesignation
    {
        get { return ElectricalLoad.ReferenceDesignation; }
        set { ElectricalLoad.ReferenceDesignation = value?.Trim(); OnPropertyChanged(nameof(SelectedReferenceDesignation)); }
    }

    /// <summary>
    /// Inside the cabinet is the only location offered.
    /// </summary>
    public IEnumerable<LoadLocation> AvailableLocation => new[] { LoadLocation.InsideCabinet };

    public LoadLocation SelectedLocation => ElectricalLoad.LoadLocation;

    public IParamterizedCpdPluginCommand SaveCommand { get; }

    public SldConfigViewModel LoadTypeSymbol { get => m_LoadTypeViewModel; set => SetAndNotify(ref m_LoadTypeViewModel, value); }

    protected DirectOnlineLoadBaseConfigViewModel(TElectricalLoad electricalLoad, IReadOnlyDevice loadDevice, ICpdServiceContainer services,
        IParamterizedCpdPluginCommand saveCommand, IDisclaimerService disclaimerService, ICpdFeatureService featureService) :
        base(electricalLoad, loadDevice, services, disclaimerService, featureService)
    {
        SaveCommand = saveCommand;
    }

    public override void Save()
    {
        // Validation runs even when saving is suppressed, so error state stays current.
        ValidateDevice();

        if (SavingDisabler.IsEnabled)
        {
            ((IParamterizedCpdPluginCommand<object>)SaveCommand).ExecuteAsNewPluginCommand(ElectricalLoad);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The disabler is disposed before the base class releases its own resources.
            SavingDisabler.Dispose();
        }

        base.Dispose(disposing);
    }
}
