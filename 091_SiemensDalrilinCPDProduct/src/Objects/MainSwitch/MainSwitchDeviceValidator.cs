/*
 * Keeps main switch models and their status results in step with each graph change set. OnChange
 * runs four passes in a fixed order. The first clears the selected device properties of main
 * switches whose device was removed. The next two revalidate changed IEC infeeds and changed UL
 * infeeds. The last recomputes status for created or changed main switch groups. The IEC and UL
 * paths mirror each other: each finds the infeed model through its own helper, checks whether the
 * selected device still fits, and saves through the matching repository. Status results go to the
 * status calculation service, keyed by each result's Guid.
 */
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed;
using System.Diagnostics;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch;

public class MainSwitchDeviceValidator
{
    private readonly IStatusCalculationService m_StatusCalculationService;
    private readonly IGraphHelper m_GraphHelper;
    private readonly IMainSwitchIecRepository m_MainSwitchIecRepository;
    private readonly IMainSwitchUlRepository m_MainSwitchUlRepository;
    private readonly IInfeedIecHelper m_InfeedIecHelper;
    private readonly IInfeedUlHelper m_InfeedUlHelper;
    private readonly ICpdMainCircuitEnvironments m_MainCircuitEnvironments;
    private readonly ICpdDataProvider m_CpdDataProvider;
    private readonly ITextProvider m_TextProvider;

    public MainSwitchDeviceValidator(IStatusCalculationService statusCalculationService, IGraphHelper graphHelper,
        IMainSwitchIecRepository mainSwitchIecRepository, IMainSwitchUlRepository mainSwitchUlRepository,
        IInfeedIecHelper infeedIecHelper, IInfeedUlHelper infeedUlHelper, ICpdMainCircuitEnvironments mainCircuitEnvironments,
        ICpdDataProvider cpdDataProvider, ITextProvider textProvider)
    {
        m_StatusCalculationService = statusCalculationService;
        m_GraphHelper = graphHelper;
        m_MainSwitchIecRepository = mainSwitchIecRepository;
        m_MainSwitchUlRepository = mainSwitchUlRepository;
        m_InfeedIecHelper = infeedIecHelper;
        m_InfeedUlHelper = infeedUlHelper;
        m_MainCircuitEnvironments = mainCircuitEnvironments;
        m_CpdDataProvider = cpdDataProvider;
        m_TextProvider = textProvider;
    }

    /// <summary>
    /// Runs the removal pass first and the group-status pass last, and logs the total elapsed time
    /// at debug level.
    /// </summary>
    public void OnChange(IGraph graph, GraphChangeSet changes)
    {
        var stopwatch = Stopwatch.StartNew();

        UpdateMainSwitchOnRemoveDevice(changes, graph);
        ValidateIecInfeedChanges(changes, graph);
        ValidateUlInfeedChanges(changes, graph);
        ValidateMainSwitchGroups(changes);

        stopwatch.Stop();
        CPDLogger.Debug($"{nameof(MainSwitchDeviceValidator)} took {stopwatch.Elapsed}");
    }

    private void UpdateMainSwitchOnRemoveDevice(GraphChangeSet changes, IGraph graph)
    {
        // Only removed devices whose group is a main switch config group count. The sequence has
        // one entry per removed device, so a group that lost several devices is processed more
        // than once.
        var groupsWithRemovedMainSwitch = changes.RemovedDevices
            .Select(x => x.Group)
            .Where(MainSwitchConfigGroupType.IsMainSwitchGroup);

        foreach (var group in groupsWithRemovedMainSwitch)
        {
            var parentGroup = group.GetParent();
            var mainSwitch = GetMainSwitchByInfeedGroup(parentGroup);
            // The device counts as removed only if no main switch device is left anywhere under
            // the group. Removing some other device from the group therefore changes nothing.
            var mainSwitchDeviceRemoved = !group.GetAllNestedDevices().Any(MainSwitchDeviceType.IsMainSwitchDevice);

            if (mainSwitch is MainSwitchModel mainSwitchModel && mainSwitchDeviceRemoved)
            {
                // The selection is reset to a new, empty properties object, not to null.
                mainSwitchModel.SelectedMainSwitchDeviceProperties = new();
                SaveMainSwitch(mainSwitchModel, graph);
            }
        }
    }

    private void ValidateMainSwitchGroups(GraphChangeSet changes)
    {
        // Union merges created groups with changed groups and drops duplicates, so a group that
        // was both created and changed gets its status set once.
        var mainSwitchCreatedGroups = changes.CreatedGroups
            .Union(changes.GroupChanges.Select(x => x.Group))
            .Where(MainSwitchConfigGroupType.IsMainSwitchGroup);

        foreach (var mainSwitchCreatedGroup in mainSwitchCreatedGroups)
        {
            // Both are called for every group. Each one writes a status only when the infeed found
            // by its own helper has a main switch model of its own kind.
            SetMainSwitchStatusIec(mainSwitchCreatedGroup);
            SetMainSwitchStatusUl(mainSwitchCreatedGroup);
        }
    }

    private void ValidateIecInfeedChanges(GraphChangeSet changes, IGraph graph)
    {
        var groupsAndLoadFeedersWithChangedInfeed = m_GraphHelper.GetInfeedChanges<IEC>(changes);

        var loadFeederInfeedGroupChanges = m_GraphHelper.GetElectricalLoadDeviceChanges<IEC>(changes);
        // Each changed load feeder is mapped up to its nearest IEC infeed ancestor, so the infeed
        // that supplies it is revalidated too. The UL pass has no such step.
        var infeedGroupOfCreatedOrChangedLoadFeeder = loadFeederInfeedGroupChanges.Select(g => g.GetGroup().GetAncestorOfGroupType<InfeedIecExtensibleGroupType>());

        // Union means an infeed that changed itself and also has a changed load feeder is
        // validated only once.
        var changedIecInfeeds = groupsAndLoadFeedersWithChangedInfeed.Union(infeedGroupOfCreatedOrChangedLoadFeeder);
        foreach (var changedInfeed in changedIecInfeeds)
        {
            ValidateChangedIecInfeed(graph, changedInfeed);
        }
    }

    private void ValidateChangedIecInfeed(IGraph graph, IReadOnlyExtensibleGroup changedInfeed)
    {
        var infeedModel = ((IInfeedIecGetHelper)m_InfeedIecHelper).GetInfeedFromInfeedGroup(changedInfeed);
        if (infeedModel?.MainSwitch is MainSwitchIecModel mainSwitchModel)
        {
            // This is null when the infeed has no main switch group. GetMainSwitchDevice and
            // SetMainSwitchStatusIec both return early on null.
            var mainSwitchGroup = changedInfeed?.GetGroups().FirstOrDefault(MainSwitchConfigGroupType.IsMainSwitchGroup);
            var calculatedResultingCurrent = m_CpdDataProvider?.GetInfeedResultingCurrent(infeedModel);
            var ikMax = infeedModel.InfeedSettings.IkMax;

            // Saving happens only if at least one check reports a change.
            if (IsMainSwitchChanged(infeedModel, mainSwitchModel, mainSwitchGroup, calculatedResultingCurrent, ikMax))
            {
                SaveMainSwitch(mainSwitchModel, graph);
            }

            // The status is refreshed whether or not the model was saved.
            SetMainSwitchStatusIec(mainSwitchGroup);
        }
    }

    private void ValidateUlInfeedChanges(GraphChangeSet changes, IGraph graph)
    {
        var groupsAndLoadFeedersWithChangedInfeed = m_GraphHelper.GetInfeedChanges<UL>(changes).ToList();
        foreach (var changedInfeed in groupsAndLoadFeedersWithChangedInfeed)
        {
            ValidateChangedUlInfeed(graph, changedInfeed);
        }
    }

    private void ValidateChangedUlInfeed(IGraph graph, IReadOnlyExtensibleGroup changedInfeed)
    {
        var infeedModel = m_InfeedUlHelper.GetInfeedFromInfeedGroup(changedInfeed);
        if (infeedModel?.MainSwitch is MainSwitchUlModel mainSwitchModel)
        {
            var mainSwitchGroup = changedInfeed?.GetGroups().FirstOrDefault(MainSwitchConfigGroupType.IsMainSwitchGroup);

            // Unlike the IEC path, the UL resulting current is computed with the main switch's
            // SwitchTypeMain.
            var calculatedResultingCurrent = m_CpdDataProvider?.GetInfeedResultingCurrent(infeedModel, mainSwitchModel.SwitchTypeMain);
            var ikMax = infeedModel.InfeedSettings.IkMax;

            if (IsMainSwitchChanged(infeedModel, mainSwitchModel, mainSwitchGroup, calculatedResultingCurrent, ikMax))
            {
                SaveMainSwitch(mainSwitchModel, graph);
            }

            SetMainSwitchStatusUl(mainSwitchGroup);
        }
    }

    private bool IsMainSwitchChanged(
        InfeedBaseModel infeedModel,
        MainSwitchModel mainSwitchModel,
        IReadOnlyGroup mainSwitchGroup,
        ValueWithUnit calculatedResultingCurrent,
        ValueWithUnit ikMax)
    {
        // The |= operator does not short-circuit, so every check runs even after an earlier one
        // has reported a change. The first check can also clear the selection and raise a device
        // warning.
        bool isChanged = CheckIfMainSwitchDeviceHasToBeInvalidated(infeedModel, mainSwitchModel, mainSwitchGroup);
        isChanged |= MainSwitchValidatorHelper.IsInfeedResultingCurrentChanged(mainSwitchModel, calculatedResultingCurrent);
        isChanged |= MainSwitchValidatorHelper.IsMainSwitchRatedCurrentChanged(mainSwitchModel);
        isChanged |= MainSwitchValidatorHelper.IsBreakingCapacityChanged(mainSwitchModel, ikMax);

        return isChanged;
    }

    private bool CheckIfMainSwitchDeviceHasToBeInvalidated(InfeedBaseModel infeedModel, IMainSwitch mainSwitchModel, IReadOnlyGroup mainSwitchGroup)
    {
        // Invalidation needs two things: a main switch device present in the group, and the helper
        // judging the model not valid. With a null group no device is found, so nothing changes.
        var isChanged = false;
        var mainSwitchDevice = GetMainSwitchDevice(mainSwitchGroup);
        if (mainSwitchDevice != null
            && MainSwitchValidatorHelper.MainSwitchNotValid(mainSwitchModel, infeedModel, m_CpdDataProvider, m_MainCircuitEnvironments))
        {
            SetMainSwitchDeviceStatus(mainSwitchDevice);
            mainSwitchModel.SelectedMainSwitchDeviceProperties = new();
            isChanged = true;
        }

        return isChanged;
    }

    private void SetMainSwitchDeviceStatus(IReadOnlyDevice mainSwitchDevice)
    {
        // This warning is attached to the main switch device itself, whereas SetMainSwitchStatus
        // writes its results on the group.
        var result = new DeviceStatusResult("DeviceNotFittingMainSwitchWarningTitle", "DeviceNotFittingMainSwitchWarningMessage", CalculationResultType.Warning);
        m_StatusCalculationService.UpdateResult(mainSwitchDevice, result.Guid, result);
    }

    private void SetMainSwitchStatusIec(IReadOnlyGroup mainSwitchGroup)
    {
        if (mainSwitchGroup == null)
        {
            return;
        }

        // The infeed is looked up from the group's parent, because the main switch group sits
        // below the infeed group.
        var group = mainSwitchGroup.GetParent();
        var infeed = ((IInfeedIecGetHelper)m_InfeedIecHelper)?.GetInfeedParent(group);
        if (infeed?.MainSwitch is MainSwitchIecModel mainSwitchModel)
        {
            var calculatedResultingCurrent = m_CpdDataProvider?.GetInfeedResultingCurrent(infeed);
            SetMainSwitchStatus(mainSwitchGroup, calculatedResultingCurrent, mainSwitchModel);
        }
    }

    private void SetMainSwitchStatusUl(IReadOnlyGroup mainSwitchGroup)
    {
        if (mainSwitchGroup == null)
        {
            return;
        }

        var group = mainSwitchGroup.GetParent();
        var infeed = m_InfeedUlHelper?.GetInfeedParent(group);
        if (infeed?.MainSwitch is MainSwitchUlModel mainSwitchModel)
        {
            var calculatedResultingCurrent = m_CpdDataProvider?.GetInfeedResultingCurrent(infeed, mainSwitchModel.SwitchTypeMain);
            SetMainSwitchStatus(mainSwitchGroup, calculatedResultingCurrent, mainSwitchModel);
        }
    }

    private void SetMainSwitchStatus(IReadOnlyGroup mainSwitchGroup, ValueWithUnit calculatedResultingCurrent, IMainSwitch mainSwitchModel)
    {
        DeviceStatusResult result;
        if (GetMainSwitchDevice(mainSwitchGroup) is not null)
        {
            // Example: automatic calculation is off, FeedersTotalCurrent is 100 A and the
            // calculated current is 120 A. That produces an Info result carrying 120 A formatted
            // for the current culture. At 120 A or above, or with automatic calculation on, the
            // result is Ok.
            if (!mainSwitchModel.CalculateFeedersTotalCurrentAutomatically && mainSwitchModel.FeedersTotalCurrent < calculatedResultingCurrent)
            {
               result = new DeviceStatusResult("Information", "ResultCurrentOfAllFeederIresSetManuallyWarningText", calculatedResultingCurrent?.AsDisplayValue(m_TextProvider?.GetCurrentCulture(), false), CalculationResultType.Info);
            }
            else
            {
                result = new DeviceStatusResult(string.Empty, string.Empty, CalculationResultType.Ok);
            }
        }
        else
        {
            // When the group holds no main switch device, the warning is attached to the group.
            result = new DeviceStatusResult("MainSwitchNotValidWarningTitle", "MainSwitchNotValidWarningMessage", CalculationResultType.Warning);
        }

        // Every result, whether Ok, Info or Warning, gets a callback that navigates to the main
        // switch group.
        result.NavigationCallback = navigationService => navigationService.Navigate(mainSwitchGroup);
        m_StatusCalculationService.UpdateResult(mainSwitchGroup, result.Guid, result);
    }

    private static IReadOnlyDevice GetMainSwitchDevice(IReadOnlyGroup group)
    {
        if (group == null)
        {
            return null;
        }

        return group.GetAllNestedDevices().FirstOrDefault(MainSwitchDeviceType.IsMainSwitchDevice);
    }

    private IMainSwitch GetMainSwitchByInfeedGroup(IReadOnlyGroup infeedGroup)
    {
        IMainSwitch mainSwitch = null;
        // The repository is picked from the extensible group type. Any other group, or null,
        // yields null, and the pattern match in the caller then skips the reset.
        if ((infeedGroup as IReadOnlyExtensibleGroup)?.Type is InfeedIecExtensibleGroupType)
        {
            mainSwitch = m_MainSwitchIecRepository.GetMainSwitch(infeedGroup);
        }
        else if ((infeedGroup as IReadOnlyExtensibleGroup)?.Type is InfeedUlExtensibleGroupType)
        {
            mainSwitch = m_MainSwitchUlRepository.GetMainSwitch(infeedGroup);
        }

        return mainSwitch;
    }

    private void SaveMainSwitch(IMainSwitch mainSwitchModel, IGraph graph)
    {
        // The IEC interface is checked first. A model implementing neither interface is not saved.
        if (mainSwitchModel is IMainSwitchIec mainSwitchIecModel)
        {
            m_MainSwitchIecRepository.SaveMainSwitch(mainSwitchIecModel, graph);
        }
        else if (mainSwitchModel is IMainSwitchUl mainSwitchUlModel)
        {
            m_MainSwitchUlRepository.SaveMainSwitch(mainSwitchUlModel, graph);
        }
    }
}
