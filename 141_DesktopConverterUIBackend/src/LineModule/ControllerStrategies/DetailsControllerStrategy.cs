/*
 * Builds the search input for showing line-module details for the first line module on a DC link.
 * GetInputData gathers the base-type order number, line-module data, an optional config input
 * builder, the DC-link data, cable data, and per-slot motor-module inputs for the internal and
 * expansion axes assigned to that line module. SetOrderNumberToShowDetails records a one-shot user
 * pick from the base-type list, which the next GetInputData call consumes and clears.
 * SetOrderNumberToShowDetails, Notify and the DC-link event helper all end in
 * OnRelevantInputChanged, which leads the base class to request input again.
 * DetailsControllerStrategyParameters only bundles the constructor's dependencies.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.Common.ControllerStrategies;
using Desktop.Converter.UI.Backend.LineModule.ControllerStrategies.Helpers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.LineModule.Combi.Common;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Backend.LineModule.ControllerStrategies;

public class DetailsControllerStrategy : BaseDetailsControllerStrategy<GetLineModuleDetailsInput, GetLineModuleDetailsResult>
{
    private readonly IProject _project;
    private readonly ICableDataForLineModuleFactory _cableDataForLineModuleFactory;
    private readonly ILineModuleDataFactory _lineModuleDataFactory;
    private readonly IDCLinkForLineModuleFactory _dcLinkForLineModuleFactory;
    private readonly DcLinkEventRegistrationHelper _dcLinkEventRegistrationHelper;
    private readonly IMotorModuleDataForLineModuleCombiFactory _motorModuleDataForLineModuleCombiFactory;
    private readonly ICpuPulseFrequencyLimitForConverterFactory _cpuPulseFrequencyLimitForConverterFactory;
    private readonly ILineModuleConfigInputBuilderFactory _lineModuleConfigInputBuilderFactory;
    private readonly ISizerGlobalization _globalization;

    /// <summary>
    /// Holds the user-picked order number with dashes removed; it is read only while
    /// _userSelectionOnBasetypeList is true.
    /// </summary>
    private string _orderNumber = null!;
    /// <summary>
    /// One-shot flag: SetOrderNumberToShowDetails sets it, and the next GetInputData clears it
    /// after passing its value on as considerSuccessors.
    /// </summary>
    private bool _userSelectionOnBasetypeList = false;

    private readonly MotorModuleDetailsInputHelper _motorModuleDetailsInputHelper;

    protected IReadOnlyDCLink DcLink { get; }

    protected override HashSet<int> ConverterNotifications => [40003, 40012];
    /// <summary>
    /// Starts true, and each SetOrderNumberToShowDetails call overwrites it. When it is false,
    /// GetInputData passes a null config input builder and false to the motor-module input helper.
    /// </summary>
    private bool _considerOptions = true;

    public DetailsControllerStrategy(DetailsControllerStrategyParameters contextParameters) : base(contextParameters.ChangeObserver, null)
    {
        DcLink = contextParameters.DcLink;
        _project = contextParameters.Project;
        _cableDataForLineModuleFactory = contextParameters.CableDataForLineModuleFactory;
        _lineModuleDataFactory = contextParameters.LineModuleDataFactory;
        _dcLinkForLineModuleFactory = contextParameters.DcLinkForLineModuleFactory;
        _globalization = contextParameters.Globalization;
        // The helper is bound to this instance; RegisterForAnyEvents and Notify both delegate to
        // it.
        _dcLinkEventRegistrationHelper = new(contextParameters.ChangeObserver, DcLink, this);
        _motorModuleDataForLineModuleCombiFactory = contextParameters.MotorModuleDataForLineModuleCombiFactory;
        _cpuPulseFrequencyLimitForConverterFactory = contextParameters.CpuPulseFrequencyLimitForConverterFactory;
        _lineModuleConfigInputBuilderFactory = contextParameters.LineModuleConfigInputBuilderFactory;
        // The helper shares the strategy's project, globalization and CPU pulse-frequency factory
        // instances, so both resolve axes and limits from the same sources.
        _motorModuleDetailsInputHelper = new(_project,
            contextParameters.MotorData4ConverterDimensioningFactory, contextParameters.MotorModuleDataForCombiFactory,
            contextParameters.ConfigInputBuilderFactory, contextParameters.DimensioningSpecificationsFactory,
            _cpuPulseFrequencyLimitForConverterFactory, _globalization);
    }

    /// <summary>
    /// Collects every piece of input for one details search; each value comes from the current DC
    /// link and project, except the one-shot user selection.
    /// </summary>
    public override GetLineModuleDetailsInput GetInputData()
    {
        string? chosenConverterOrderNumber;
        var converterProductFamily = string.Empty;
        var lineModule = GetConverter() as IReadOnlyLineModule;
        // considerSuccessors is true only on the first call after a user selection, and false on
        // every later call.
        var considerSuccessors = _userSelectionOnBasetypeList;
        if (_userSelectionOnBasetypeList)
        {
            // On this branch the product family stays empty, because only the picked order number
            // is known.
            chosenConverterOrderNumber = _orderNumber;
            _userSelectionOnBasetypeList = false;
        }
        else
        {
            // The null-conditional calls give a null order number and a null family when the DC
            // link has no line module.
            chosenConverterOrderNumber = lineModule?.GetSelectedBaseTypeOrderNumber();
            converterProductFamily = lineModule?.GetSelectedBaseTypeProductFamily();
        }

        var lineModuleData = _lineModuleDataFactory.GetLineModuleData();
        IConfigInputBuilder? configInputBuilderForAllConverters = null;
        var culture = _globalization.GetCurrentCulture();
        // A config input builder is created only when a converter exists and options are
        // considered; otherwise null is passed on.
        if (Converter != null && _considerOptions)
        {
            configInputBuilderForAllConverters = _lineModuleConfigInputBuilderFactory.GetLineModuleInputBuilder(Converter.Id, null, culture);
        }

        // When the factory or its result is null, assignedAxisIds becomes an empty array, so cable
        // data is requested for no axes.
        var dcLinkDataInput = _dcLinkForLineModuleFactory?.GetDcLinkDataInput(DcLink.Id);
        var assignedAxisIds = dcLinkDataInput?.AssignedAxisIds.ToArray() ?? [];
        var cableDataForLineModule = _cableDataForLineModuleFactory?.GetCableDataProviderForLineModule(assignedAxisIds);
        var assignedAxes = lineModule?.GetAssignedAxes();
        var motorModuleDataForHardware = _motorModuleDataForLineModuleCombiFactory.GetMoMoDataForLineModuleCombi(assignedAxisIds, assignedAxes);
        var motorModuleDetailsInputForCombis = new Dictionary<CombiSlotId, CombiMotorModuleDetailsInput>();
        var motorModuleCalculationsInputForCombis = new Dictionary<CombiSlotId, MotorModuleCalculationsInput>();
        var converterDimensioningSpecifications = lineModule?.GetDimensioningSpecifications();
        // Precondition: a line module must be assigned here, because assignedAxes and later
        // lineModule are dereferenced with the null-forgiving operator.
        var internalSlots = assignedAxes!.Where(x => x.Value.IsInternal());
        // An internal-slot axis without motor-module portfolio selection settings is skipped, so
        // it gets no entry in the details dictionary.
        foreach (var (axisId, slotType) in internalSlots)
        {
            var motorModulePortfolioSelectionSettings = _project.GetAxis(axisId)?.GetPortfolioSettings()?.GetMotorModulePortfolioSelectionSettings();
            if (motorModulePortfolioSelectionSettings is null)
            {
                continue;
            }

            // The pulse frequency may be null when the axis has none selected; it is passed to the
            // helper as it is.
            var pulseFrequency = _project.GetAxis(axisId)?.GetSelectedPulseFrequency();
            var combiSlotId = new CombiSlotId(slotType, axisId);
            // Dictionary.Add throws if the same slot type and axis id pair occurs twice.
            motorModuleDetailsInputForCombis.Add(combiSlotId, _motorModuleDetailsInputHelper.GetMotorModuleDetailsInputForInternalAxis(combiSlotId,
                converterDimensioningSpecifications?.ConsiderIGBTLowOutputFrequency ?? false,
                pulseFrequency, motorModulePortfolioSelectionSettings, _considerOptions));
        }

        // This variable is overwritten for each expansion axis that has settings. With two such
        // axes, the second axis's limit is the one passed on. It stays null when there are none.
        ICpuPulseFrequencyLimitForConverter? cpulimitForConverter = null;
        var expansionSlots = assignedAxes!.Where(x => x.Value.IsExpansion());

        foreach (var (axisId, slotType) in expansionSlots)
        {
            var axis = _project.GetAxis(axisId);
            var motorModulePortfolioSelectionSettings = axis?.GetPortfolioSettings()?.GetMotorModulePortfolioSelectionSettings();
            if (motorModulePortfolioSelectionSettings is null)
            {
                continue;
            }

            var combiSlotId = new CombiSlotId(slotType, axisId);
            // The axis is looked up again by the slot's axis id only to take its Id for the CPU
            // pulse-frequency limit.
            var axisObj = _project.GetAxis(combiSlotId.AxisId);
            cpulimitForConverter = _cpuPulseFrequencyLimitForConverterFactory.GetCpuPulseFrequencyLimitForConverter(axisObj.Id);
            motorModuleCalculationsInputForCombis.Add(combiSlotId,
                _motorModuleDetailsInputHelper.GetMotorModuleDetailsInputForExpansionAxis(combiSlotId, motorModulePortfolioSelectionSettings, _considerOptions));
        }

        // Bundles the internal-slot details, the expansion-slot calculation inputs and the final
        // CPU limit into one object.
        var extendedInput = new AxisValidationInputForDetails(motorModuleDetailsInputForCombis, motorModuleCalculationsInputForCombis, cpulimitForConverter);

        // The number of parallel connections is read from the same line module whose assigned axes
        // were used above.
        return new GetLineModuleDetailsInput(chosenConverterOrderNumber, lineModuleData, converterProductFamily, configInputBuilderForAllConverters,
            dcLinkDataInput, cableDataForLineModule, considerSuccessors, assignedAxes, false, false, motorModuleDataForHardware, extendedInput,
            false, cpulimitForConverter, lineModule!.GetNumberOfParallelConnections());

    }

    /// <summary>
    /// Returns the DC link's first line module, or null when there is none or DcLink is null.
    /// </summary>
    protected override IReadOnlyBaseConverter? GetConverter() => DcLink?.GetLineModules().FirstOrDefault();

    protected override void RegisterForAnyEvents() => _dcLinkEventRegistrationHelper.RegisterForRelevantDcLinkAndBrakingModuleEvents();

    /// <summary>
    /// The validity of the inputs is decided entirely by the DC link's power-suitability check.
    /// </summary>
    public override ValidationState GetStateOfInputs() => DcLink.GetValidationStateForDcLinkPowerSuitability();

    /// <summary>
    /// Stores a user pick for the next search. For example, "AB-12-3" is stored as "AB123", and a
    /// null order number stays null.
    /// </summary>
    public void SetOrderNumberToShowDetails(string? orderNumber, bool considerOptions)
    {
        _orderNumber = orderNumber?.Replace("-", string.Empty)!;
        _userSelectionOnBasetypeList = true;
        _considerOptions = considerOptions;
        // Raising this makes the base class request input again, so the pick is consumed at once.
        OnRelevantInputChanged(this, System.EventArgs.Empty);
    }

    public override void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Braking-module creation or removal is handled before the re-query, so event
        // registrations are current when input is rebuilt.
        _dcLinkEventRegistrationHelper.HandleBrakingModuleCreationOrRemoval(notifications);
        OnRelevantInputChanged(this, System.EventArgs.Empty);
    }
}

/// <summary>
/// A plain holder for the constructor arguments of DetailsControllerStrategy; it stores each
/// argument as given, without checks.
/// </summary>
public class DetailsControllerStrategyParameters
{
    public DetailsControllerStrategyParameters(IChangeObserver changeObserver, IReadOnlyDCLink dcLink,
        IProject project, ICableDataForLineModuleFactory cableDataForLineModuleFactory,
        ILineModuleDataFactory lineModuleDataFactory, IDCLinkForLineModuleFactory dcLinkForLineModuleFactory,
        IConfigInputBuilderFactory configInputBuilderFactory, ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory, IDimensioningSpecificationsFactory dimensioningSpecificationsFactory,
        IMotorModuleDataForLineModuleCombiFactory motorModuleDataForLineModuleCombiFactory, IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
        IMotorModuleDataForCombiFactory motorModuleDataForCombiFactory, ICpuPulseFrequencyLimitForConverterFactory cpuPulseFrequencyLimitForConverterFactory,
        ISizerGlobalization globalization)
    {
        ChangeObserver = changeObserver;
        DcLink = dcLink;
        Project = project;
        CableDataForLineModuleFactory = cableDataForLineModuleFactory;
        LineModuleDataFactory = lineModuleDataFactory;
        DcLinkForLineModuleFactory = dcLinkForLineModuleFactory;
        ConfigInputBuilderFactory = configInputBuilderFactory;
        LineModuleConfigInputBuilderFactory = lineModuleConfigInputBuilderFactory;
        DimensioningSpecificationsFactory = dimensioningSpecificationsFactory;
        MotorModuleDataForLineModuleCombiFactory = motorModuleDataForLineModuleCombiFactory;
        MotorData4ConverterDimensioningFactory = motorData4ConverterDimensioningFactory;
        MotorModuleDataForCombiFactory = motorModuleDataForCombiFactory;
        CpuPulseFrequencyLimitForConverterFactory = cpuPulseFrequencyLimitForConverterFactory;
        Globalization = globalization;
    }

    public IChangeObserver ChangeObserver { get; }
    public IReadOnlyDCLink DcLink { get; }
    public IProject Project { get; }
    public ICableDataForLineModuleFactory CableDataForLineModuleFactory { get; }
    public ILineModuleDataFactory LineModuleDataFactory { get; }
    public IDCLinkForLineModuleFactory DcLinkForLineModuleFactory { get; }
    public IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }
    public ILineModuleConfigInputBuilderFactory LineModuleConfigInputBuilderFactory { get; }
    public IDimensioningSpecificationsFactory DimensioningSpecificationsFactory { get; }
    public IMotorModuleDataForLineModuleCombiFactory MotorModuleDataForLineModuleCombiFactory { get; }
    public ISizerGlobalization Globalization { get; }
    public IMotorData4ConverterDimensioningFactory MotorData4ConverterDimensioningFactory { get; }
    public IMotorModuleDataForCombiFactory MotorModuleDataForCombiFactory { get; }
    public ICpuPulseFrequencyLimitForConverterFactory CpuPulseFrequencyLimitForConverterFactory { get; }
}
