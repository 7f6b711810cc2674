/*
 * Gathers the inputs for a search for suitable line modules and signals when a new search is
 * needed. RegisterForEvents subscribes this instance to the line module's own notifications and,
 * through a helper, to DC link and braking module events. Notify forwards each batch to the base
 * class through OnRelevantInputChanged. GetInputData reads the product filters, the DC link data
 * and the line module's assigned axes, builds motor module details for the internal and expansion
 * axes, and packs everything into one FindSuitableLineModulesInput. Along the way it refreshes
 * ActiveFilterCount and NumberOfParallelConnections, whose events fire only when a value changes.
 * The search result comes back through SetSearchServiceResult.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.Common.ControllerStrategies;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies.Helpers;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Converter.ApplicationServices.LineModule.Combi.Common;
using Shared.Converter.ApplicationServices.LineModule.SS_FindSuitableLineModules;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Converter.UI.Backend.LineModule.ControllerStrategies;

public class LineModuleSuitableSolutionsControllerStrategy : BaseSuitableSolutionsControllerStrategy, IControllerStrategy<FindSuitableLineModulesInput, FindSuitableLineModulesResult>,
    IChangeNotifiable
{
    /// <summary>
    /// The same observer is used for the registration made here and is also handed to the DC link
    /// helper.
    /// </summary>
    private readonly IChangeObserver _changeObserver;

    private readonly IProject _project;
    private readonly IReadOnlyDCLink _dcLink;
    private readonly IReadOnlyLineModule _lineModule;
    private readonly ILineModuleDataFactory _lineModuleDataFactory;
    private readonly IDCLinkForLineModuleFactory _dcLinkForLineModuleFactory;
    private readonly DcLinkEventRegistrationHelper _dcLinkEventRegistrationHelper;
    private readonly IMotorModuleDataForLineModuleCombiFactory _motorModuleDataForLineModuleCombiFactory;
    private readonly ICpuPulseFrequencyLimitForConverterFactory _cpuPulseFrequencyLimitForConverterFactory;
    private readonly MotorModuleDetailsInputHelper _motorModuleDetailsInputHelper;

    private FindSuitableLineModulesResult _result;
    private int _activeFilterCount;
    private int _numberOfParallelConnections;

    public event EventHandler ResultChanged;
    public event EventHandler ActiveFilterCountChanged;
    public event EventHandler ParallelConnectionsChanged;

    public FindSuitableLineModulesResult Result
    {
        get => _result;
        private set
        {
            // Every assignment raises ResultChanged, even when the same result is set again.
            _result = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public int ActiveFilterCount
    {
        get => _activeFilterCount;
        private set
        {
            // The setter raises the event on every assignment, so GetInputData compares the counts
            // itself before assigning.
            _activeFilterCount = value;
            ActiveFilterCountChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public int NumberOfParallelConnections
    {
        get => _numberOfParallelConnections;
        private set
        {
            // The setter compares the values itself, so GetInputData can assign the count on each
            // call without raising spurious events.
            if (_numberOfParallelConnections != value)
            {
                _numberOfParallelConnections = value;
                ParallelConnectionsChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// These notification ids are registered against the line module's id in RegisterForEvents.
    /// </summary>
    private readonly HashSet<int> _converterNotifications =
    [
        40004,
        40012
    ];

    public LineModuleSuitableSolutionsControllerStrategy(
        IChangeObserver changeObserver,
        IProject project,
        IReadOnlyDCLink dcLink,
        ILineModule lineModule,
        ILineModuleDataFactory lineModuleDataFactory,
        IDCLinkForLineModuleFactory dcLinkForLineModuleFactory,
        IMotorModuleDataForLineModuleCombiFactory motorModuleDataForLineModuleCombiFactory,
        IConfigInputBuilderFactory configInputBuilderFactory,
        IDimensioningSpecificationsFactory dimensioningSpecificationsFactory,
        IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
        IMotorModuleDataForCombiFactory motorModuleDataForCombiFactory,
        ICpuPulseFrequencyLimitForConverterFactory cpuPulseFrequencyLimitForConverterFactory,
        ISizerGlobalization globalization)
    {
        _changeObserver = changeObserver;

        _project = project;
        _dcLink = dcLink;
        _lineModule = lineModule;
        _lineModuleDataFactory = lineModuleDataFactory;
        _dcLinkForLineModuleFactory = dcLinkForLineModuleFactory;
        // The helper receives this instance and the same observer that this class uses.
        _dcLinkEventRegistrationHelper = new DcLinkEventRegistrationHelper(changeObserver, _dcLink, this);
        _motorModuleDataForLineModuleCombiFactory = motorModuleDataForLineModuleCombiFactory;
        _cpuPulseFrequencyLimitForConverterFactory = cpuPulseFrequencyLimitForConverterFactory;
        _motorModuleDetailsInputHelper = new MotorModuleDetailsInputHelper(project, motorData4ConverterDimensioningFactory, motorModuleDataForCombiFactory,
            configInputBuilderFactory, dimensioningSpecificationsFactory, _cpuPulseFrequencyLimitForConverterFactory, globalization);
    }

    public override void RegisterForEvents()
    {
        // DC link and braking module events are registered first, then the notifications tied to
        // this line module.
        _dcLinkEventRegistrationHelper.RegisterForRelevantDcLinkAndBrakingModuleEvents();
        _changeObserver.Register(this, _lineModule.Id, _converterNotifications);
    }

    public override void UnregisterFromEvents()
    {
        // This one call drops every registration held by this instance, including the line module
        // registration made in RegisterForEvents.
        _changeObserver.UnRegisterAll(this);
    }

    public FindSuitableLineModulesInput GetInputData()
    {
        var productFilters = _lineModule.GetProductFilterSettings();
        var lineModuleData = _lineModuleDataFactory.GetLineModuleDataForSuitableSolutions();

        // If no filter settings exist, both arguments become null.
        var filterCount = GetActiveFilterCount(productFilters?.SelectionFilter, productFilters?.RangeFilter);
        if (ActiveFilterCount != filterCount)
        {
            ActiveFilterCount = filterCount;
        }

        var dcLinkData = _dcLinkForLineModuleFactory?.GetDcLinkDataInput(_dcLink.Id);
        // When the factory or its data is null, an empty axis collection is used, so the combi
        // lookup below still gets a valid sequence.
        var internalAxes = dcLinkData?.AssignedAxisIds ?? [];
        NumberOfParallelConnections = _lineModule.GetNumberOfParallelConnections();

        var motorModuleDataForLineModuleCombi = _motorModuleDataForLineModuleCombiFactory.GetMoMoDataForLineModuleCombi(internalAxes, []);

        var assignedAxes = _lineModule.GetAssignedAxes();
        var internalMomoDetails = new Dictionary<CombiSlotId, Shared.Converter.ApplicationServices.Common.CombiMotorModuleDetailsInput>();
        var expansionMomoDetails = new Dictionary<CombiSlotId, Shared.Converter.ApplicationServices.Common.MotorModuleCalculationsInput>();
        
        // Internal axes that cannot be found, or that have no motor module portfolio settings, are
        // left out of the details.
        foreach (var axis in assignedAxes.Where(x => x.Value.IsInternal()))
        {
            var portfolioSettings = _project
                .GetAxis(axis.Key)?
                .GetPortfolioSettings()?
                .GetMotorModulePortfolioSelectionSettings();

            if (portfolioSettings is not null)
            {
                var selectedPulseFrequencyForInternalAxis = _project.GetAxis(axis.Key)?
                    .GetSelectedPulseFrequency();

                var combiSlotId = new CombiSlotId(axis.Value, axis.Key);
                // The details are keyed by slot and axis id. Dictionary.Add throws if a key is
                // already present.
                internalMomoDetails.Add(combiSlotId, _motorModuleDetailsInputHelper.GetMotorModuleDetailsInputForInternalAxis(combiSlotId,
                    false, selectedPulseFrequencyForInternalAxis,
                    portfolioSettings, false));
            }
        }

        // This stays null when no expansion axis has portfolio settings. With several such axes,
        // the limit from the last one processed is used.
        ICpuPulseFrequencyLimitForConverter? cpuPulseFrequencyLimitForConverter = null;
        foreach (var axis in assignedAxes.Where(x => x.Value.IsExpansion()))
        {
            var axisData = _project?.GetAxis(axis.Key);
            var portfolioSettings = axisData?.GetPortfolioSettings()?.GetMotorModulePortfolioSelectionSettings();
            if (portfolioSettings is not null)
            {
                var combiSlotId = new CombiSlotId(axis.Value, axis.Key);

                // The null-forgiving operator holds here because non-null portfolio settings can
                // only come from a non-null axisData.
                cpuPulseFrequencyLimitForConverter = _cpuPulseFrequencyLimitForConverterFactory.GetCpuPulseFrequencyLimitForConverter(axisData!.Id);

                expansionMomoDetails.Add(combiSlotId,
                    _motorModuleDetailsInputHelper.GetMotorModuleDetailsInputForExpansionAxis(combiSlotId, portfolioSettings, false));
            }
        }

        var combiInputForDetails = new AxisValidationInputForDetails(internalMomoDetails, expansionMomoDetails, cpuPulseFrequencyLimitForConverter);

        // The parallel connection count passed here is the value refreshed earlier in this call.
        return new FindSuitableLineModulesInput(lineModuleData, dcLinkData, productFilters, false, [], motorModuleDataForLineModuleCombi,
            combiInputForDetails, NumberOfParallelConnections, _lineModule.GetSelectedBaseTypeOrderNumber());
    }

    public override Shared.Common.Infrastructure.Commons.ValidationState GetStateOfInputs()
    {
        // Validity of the inputs depends only on the DC link's power suitability state.
        return _dcLink.GetValidationStateForDcLinkPowerSuitability();
    }

    public void SetSearchServiceResult(FindSuitableLineModulesResult result)
    {
        Result = result;
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Braking module creation or removal is handled before the change is signalled. Any
        // notification batch triggers OnRelevantInputChanged.
        _dcLinkEventRegistrationHelper.HandleBrakingModuleCreationOrRemoval(notifications);

        OnRelevantInputChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// This explicit interface member returns the runtime type of the instance.
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
