using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.ElectricalLoadBase;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.PowerSupplyLoad.ViewModels;

/// <summary>
/// SitopLoadIec ViewModel for the IEC configuration window
/// </summary>
public class PowerSupplyLoadIecConfigViewModel : PowerSupplyLoadBaseConfigViewModel<ElectricalLoadIecModel>
{
    /// <summary>
    /// The variable that hold the <see cref="IInfeedIecHelper"/>
    /// </summary>
    private readonly IInfeedIecHelper m_InfeedHelper;
    private readonly ILoadDataProviderIec m_LoadDataProvider;
    private readonly ICpdService m_CpdService;

    /// <summary>
    /// Gets the network properties.
    /// </summary>
    public IIecElectricalNetProperties NetProperties => ElectricalLoad.ElectricalNet;

    /// <summary>
    /// Holds all the sitop configuration data and delivers the <see cref="ISitopOption"/> from the sitops device
    /// </summary>
    [AllowNull]
    public SitopConfigurationViewModel SitopConfiguration { get; set; }

    /// <constructor />
    [SuppressMessage("ReSharper", "NotNullMemberIsNotInitialized")]
    public PowerSupplyLoadIecConfigViewModel(ElectricalLoadIecViewModelArgs args)
        : base(
            args?.ElectricalLoad,
            args?.LoadDevice,
            args?.Services,
            args?.SaveCommand,
            args?.CpdService?.DisclaimerService,
            args?.FeatureService)
    {
        m_InfeedHelper = args?.InfeedHelper;
        m_LoadDataProvider = args?.LoadDataProvider;
        m_CpdService = args?.CpdService;

        m_TextProvider = args?.CpdService?.TextProvider;
        // The SITOP configuration receives this view model, because the validator reads
        // ElectricalLoad through it.
        SitopConfiguration = new(args, this);
    }

    /// <summary>
    /// Gets or sets the value indicating  the increase of the concurrency group.
    /// </summary>
    [ShouldTriggerSave]
    public bool IntegrateInConcurrencyGroup
    {
        // ShouldTriggerSave is relied on for saving here, since unlike the soft starter page the
        // setter does not call Save.
        get => ElectricalLoad.ConcurrencyGroup != ConcurrencyGroup.None;
        set
        {
            ElectricalLoad.ConcurrencyGroup = value ? ConcurrencyGroup.Default : ConcurrencyGroup.None;
            OnPropertyChanged(nameof(IntegrateInConcurrencyGroup));
        }
    }

    /// <summary>
    /// Cable length to the Simulation infeed.
    /// </summary>
    public int SelectedCableLength
    {
        get
        {
            var cableLength = LoadIecHelpers.GetCompleteCableLength(ElectricalLoad);
            // This value is read-only on this page, and a missing length shows as 0 metres.
            return cableLength?.GetInt(Unit.Meter) ?? 0;
        }
    }

    /// <summary>
    /// Minimum cross section of the selected cable of the Simulation infeed.
    /// </summary>
    [ShouldTriggerSave]
    public double SelectedMinimumCrossSection
    {
        get => ElectricalLoad.MinimumCableCrossSectionOutside.GetDouble(Unit.SquareMilliMeter);
        set
        {
            // The value is stored in square millimetres, for example 2.5 becomes 2.5 mm².
            ElectricalLoad.MinimumCableCrossSectionOutside = ValueWithUnit.Create(value,Unit.SquareMilliMeter);
            OnPropertyChanged(nameof(SelectedMinimumCrossSection));
        }
    }

    private void SetLoadTypeSymbol()
    {
        // The symbol is rebuilt from the current load, so it follows load type changes after
        // Refresh.
        var loadFactory = new LoadFactory(m_CpdService);
        LoadTypeSymbol = loadFactory.GetLoadTypeSymbol(ElectricalLoad);
    }

    /// <summary>
    /// Checks if the load is still assigned to a load feeder and adds a controls group.
    /// If it is not anymore the plugin is exited.
    /// </summary>
    /// <param name="graph">Graph that can contain potential side effects.</param>
    private void AddOrResetControlsGroup(IGraph graph)
    {
        // Ignore that a SLD is not available
        m_InfeedHelper?.AddOrResetControlsGroupToLoadFeeder(LoadFeederGroup, graph);
    }

    /// <summary>
    /// Gets the minimum cross section selections
    /// </summary>
    public IEnumerable<double> MinimumCrossSectionSelections { get; } = IecConstants.MinimumCrossSectionOptions;

    /// <inheritdoc/>
    public override void Initialize()
    {
        base.Initialize();
        // Refresh already calls SetLoadTypeSymbol, so the symbol is set twice during
        // initialization.
        Refresh();
        SetLoadTypeSymbol();
    }

    /// <inheritdoc />
    protected override void OnDifferentElectricalLoadTypeSelected(CpdElectricalLoadType oldLoadType, CpdElectricalLoadType newLoadType)
    {
        // The load type change must not trigger a save of its own, because the save below carries
        // the graph side effects.
        using (m_SavingDisabler.DisableScope())
        {
            ElectricalLoad.LoadType = newLoadType;
        }

        SaveCommand.ExecuteAsNewPluginCommand(ElectricalLoad, (graph) =>
        {
            AddOrResetControlsGroup(graph);
            RaiseLoadTypeChanged(oldLoadType, newLoadType, graph);
        });
    }

    /// <inheritdoc />
    public override void OnElectricalLoadTypeWasChangedExternal(CpdElectricalLoadType oldLoadType, CpdElectricalLoadType newLoadType, IGraph graph)
    {
        using (m_SavingDisabler.DisableScope())
        {
            // Here the controls group is reset before properties are adjusted, the reverse of the
            // soft starter page.
            AddOrResetControlsGroup(graph);
            m_LoadDataProvider.AdjustLoadPropertiesToLoadType(ElectricalLoad, oldLoadType, newLoadType);
            Refresh();
        }

        SaveCommand.Execute(graph, ElectricalLoad);
    }

    /// <inheritdoc/>
    public override void Save()
    {
        // Validation runs even when saving is disabled.
        ValidateDevice();

        // Writes the held power supply model back before any save.
        ElectricalLoad.PowerSupply = m_PowerSupplyLoad;

        if (m_SavingDisabler.IsEnabled)
        {
            SaveCommand?.ExecuteAsNewPluginCommand(ElectricalLoad);
        }
    }

    /// <inheritdoc/>
    public override void Refresh()
    {
        base.Refresh();
        SitopConfiguration?.Refresh();
        SetLoadTypeSymbol();
    }

    /// <inheritdoc/>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The base class Dispose also disposes the same disabler, so it is disposed twice on
            // this path.
            m_SavingDisabler.Dispose();
        }

        base.Dispose(disposing);
    }
}
