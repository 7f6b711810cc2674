/*
 * Keeps LoadGroupCb models and their status results in step with graph changes. OnChange first
 * resets the selected device properties of a LoadGroupCb whose group lost its last device. For
 * each affected IEC load group, it then recomputes the sum current, invalidates a device that no
 * longer fits, refreshes the status and saves the model when something changed. Finally, for
 * created or changed LoadGroupCb groups, it copies the main article's Mlfb into the stored order
 * number and refreshes the status. Models are read and saved through the repository, and statuses
 * are posted through the status calculation service.
 */
using System.Diagnostics;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb
{
    public class LoadGroupCbDeviceValidator
    {
        private readonly IStatusCalculationService m_StatusCalculationService;
        private readonly IGraphHelper m_GraphHelper;
        private readonly ILoadGroupCbIecRepository m_LoadGroupCbIecRepository;
        private readonly IInfeedIecHelper m_InfeedIecHelper;
        private readonly ITextProvider m_TextProvider;

        public LoadGroupCbDeviceValidator(IStatusCalculationService statusCalculationService, IGraphHelper graphHelper,
                                          ILoadGroupCbIecRepository loadGroupCbIecRepository,
                                          IInfeedIecHelper infeedIecHelper, ITextProvider textProvider)
        {
            m_StatusCalculationService = statusCalculationService;
            m_GraphHelper              = graphHelper;
            m_InfeedIecHelper          = infeedIecHelper;
            m_TextProvider             = textProvider;

            m_LoadGroupCbIecRepository = loadGroupCbIecRepository;
        }
        /// <summary>
        /// The three passes run in this fixed order, and the logged elapsed time covers all of
        /// them.
        /// </summary>
        public void OnChange(IGraph graph, GraphChangeSet changes)
        {
            var stopwatch = Stopwatch.StartNew();
            UpdateLoadGroupCbOnRemoveDevice(changes, graph);
            ValidateIecLoadGroupChanges(changes, graph);
            ValidateLoadGroupCbGroups(changes, graph);
            stopwatch.Stop();
            CPDLogger.Debug($"{nameof(LoadGroupCbDeviceValidator)} took {stopwatch.Elapsed}");
        }

        /// <summary>
        /// Each removed device contributes its former group, so a group can be visited once per
        /// removed device. The model is looked up from the group's parent, and only a
        /// LoadGroupCbModel is handled. The reset happens only when no devices remain; for example,
        /// removing one of two devices leaves the model untouched.
        /// </summary>
        private void UpdateLoadGroupCbOnRemoveDevice(GraphChangeSet changes, IGraph graph)
        {
            var loadGroupCbLoadGroups = changes.RemovedDevices.Select(x => x.Group).Where(LoadGroupCbConfigGroupType.IsLoadGroupCbGroup);
            foreach (var loadGroupCbLoadGroup in loadGroupCbLoadGroups)
            {
                var                      parent = loadGroupCbLoadGroup.GetParent();
                var                      loadGroupCbModel = GetLoadGroupCbByLoadGroup(parent) as LoadGroupCbModel;
                if (loadGroupCbModel != null && !loadGroupCbLoadGroup.GetDevices().Any())
                {
                    loadGroupCbModel.SelectedLoadGroupCbDeviceProperties = new LoadGroupCbDeviceProperties();
                    SaveLoadGroupCb(loadGroupCbModel, graph);
                }
            }
        }

        private void ValidateLoadGroupCbGroups(GraphChangeSet changes, IGraph graph)
        {
            // Union drops a group that appears both as created and as changed, so it is checked
            // once.
            var loadGroupCbLoadGroups = changes.CreatedGroups.Union(changes.GroupChanges.Select(x => x.Group)).Where(LoadGroupCbConfigGroupType.IsLoadGroupCbGroup);
            foreach (var loadGroupCbLoadGroup in loadGroupCbLoadGroups)
            {
                CheckLoadgroupCb(loadGroupCbLoadGroup, graph);
            }
        }

        private void ValidateIecLoadGroupChanges(GraphChangeSet changes, IGraph graph)
        {
            // The query is evaluated once into a list, before the loop writes to the graph.
            var changedLoadGroups = m_GraphHelper.GetAffectedLoadGroupGroups<IEC>(changes).ToList();
            foreach (var loadGroupGroup in changedLoadGroups)
            {
                var loadGroupModel = m_InfeedIecHelper.GetLoadGroupModel(loadGroupGroup);
                // LastChanged is removed from every affected load group, even one whose protector
                // is not a LoadGroupCb.
                graph.GetWriter(loadGroupGroup).RemoveProperty(Constants.LastChanged);

                var loadGroupCbModel = loadGroupModel?.LoadGroupProtector as LoadGroupCbModel;
                if (loadGroupCbModel != null)
                {
                    var loadGroupCbGroup = loadGroupGroup?.GetGroups().FirstOrDefault(LoadGroupCbConfigGroupType.IsLoadGroupCbGroup);
                    // Sum current of the load group, converted to amperes and reused for change
                    // detection, the status and the automatic rating.
                    var calculatedResultingCurrent = LoadGroupHelper.GetLoadGroupSumCurrent(loadGroupModel, false).As(Cyravex.Shared.Units.Unit.Ampere);
                    // This can already reset the device properties and post an error on the
                    // device. When no LoadGroupCb group exists, only the current comparisons
                    // apply.
                    var validChange = IsLoadGroupCbChanged(loadGroupModel, loadGroupCbGroup, calculatedResultingCurrent);
                    if (loadGroupCbGroup != null)
                    {
                        SetLoadGroupCbStatusIec(loadGroupModel, loadGroupCbGroup);
                    }

                    // Saving follows any detected change. The rated current is overwritten only in
                    // automatic mode; for example, a 40 A sum sets the rating to 40 A.
                    if (validChange)
                    {
                        if (loadGroupCbModel.CalculateLoadGroupCbRatedCurrentAutomatically)
                        {
                            loadGroupCbModel.LoadGroupCbRatedCurrent = calculatedResultingCurrent;
                        }

                        SaveLoadGroupCb(loadGroupCbModel, graph);
                    }
                }
            }
        }

        /// <summary>
        /// |= evaluates all three checks even after one returns true, so the invalidation side
        /// effects of the first always happen.
        /// </summary>
        private bool IsLoadGroupCbChanged(LoadGroupIecModel loadGroupModel, IReadOnlyGroup loadGroupCbGroup, Cyravex.Shared.Units.ValueWithUnit calculatedResultingCurrent)
        {
            var validChange = CheckIfLoadGroupCbDeviceHasToBeInvalidated(loadGroupModel, loadGroupCbGroup);
            validChange |= LoadGroupCbValidatorHelper.IsLoadGroupResultingCurrentChanged(loadGroupModel.LoadGroupProtector, calculatedResultingCurrent);
            validChange |= LoadGroupCbValidatorHelper.IsLoadGroupCbRatedCurrentChanged(loadGroupModel.LoadGroupProtector, calculatedResultingCurrent);
            return validChange;
        }

        /// <summary>
        /// Requires a device in the group and the helper reporting the model not valid. It then
        /// marks the first device with an error and clears the selected properties in memory,
        /// leaving the save to the caller.
        /// </summary>
        private bool CheckIfLoadGroupCbDeviceHasToBeInvalidated(LoadGroupIecModel loadGroupModel, IReadOnlyGroup loadGroupCbGroup)
        {
            bool validChange = false;
            var loadGroupCbDevice = loadGroupCbGroup?.GetDevices().FirstOrDefault();
            if (loadGroupCbDevice != null && LoadGroupCbValidatorHelper.LoadGroupCbNotValid(loadGroupModel))
            {
                SetLoadGroupCbDeviceStatus(loadGroupCbDevice);
                loadGroupModel.LoadGroupProtector.SelectedLoadGroupCbDeviceProperties = new LoadGroupCbDeviceProperties();
                validChange = true;
            }

            return validChange;
        }

        private void SetLoadGroupCbDeviceStatus(IReadOnlyDevice loadGroupCbDevice)
        {
            var deviceStatus = new DeviceStatusResult("DeviceNotFittingLoadGroupCbWarningTitle", "DeviceNotFittingLoadGroupCbWarningMessage", CalculationResultType.Error);
            m_StatusCalculationService.UpdateResult(loadGroupCbDevice, deviceStatus.Guid, deviceStatus);
        }

        /// <summary>
        /// A null group is ignored, and so is a parent whose protector is not a LoadGroupCbModel.
        /// </summary>
        private void CheckLoadgroupCb(IReadOnlyGroup loadGroupCbGroup, IGraph graph)
        {
            if (loadGroupCbGroup == null)
            {
                return;
            }

            var                      parent            = loadGroupCbGroup.GetParent();
            // A null helper yields no model, so nothing is checked.
            var                      loadGroupModel    = m_InfeedIecHelper?.GetLoadGroupModel(parent);
            var                      loadGroupCbIecModel = loadGroupModel?.LoadGroupProtector as LoadGroupCbModel;
            if (loadGroupCbIecModel != null)
            {
                // Mlfb sync only runs when an order number is already stored, so the properties
                // object is non-null inside UpdateMlfb.
                if (loadGroupCbIecModel.SelectedLoadGroupCbDeviceProperties?.OrderNumber != null)
                {
                    UpdateMlfb(loadGroupCbGroup, graph, loadGroupCbIecModel);
                }

                SetLoadGroupCbStatusIec(loadGroupModel, loadGroupCbGroup);
            }
        }

        /// <summary>
        /// Takes the first device flagged as protection device and its first article flagged as
        /// main module. When that article's Mlfb differs from the stored order number, it
        /// overwrites the number and saves at once; without such an article nothing changes.
        /// </summary>
        private void UpdateMlfb(IReadOnlyGroup loadGroupCbGroup, IGraph graph, ILoadGroupCb loadGroupCbIecModel)
        {
            var loadGroupCbDevice = loadGroupCbGroup.GetDevices().FirstOrDefault(d => Utility.IsTrueString(d.GetProperty(Constants.IsLoadgroupProtectionDevice)));
            var mainModule        = loadGroupCbDevice?.GetArticles().FirstOrDefault(a => Utility.IsTrueString(a.GetProperty(Constants.ArticleMainModuleKey)));
            if (mainModule != null)
            {
                if (mainModule.Mlfb != loadGroupCbIecModel.SelectedLoadGroupCbDeviceProperties?.OrderNumber)
                {
                    loadGroupCbIecModel.SelectedLoadGroupCbDeviceProperties.OrderNumber = mainModule?.Mlfb;
                    m_LoadGroupCbIecRepository.SaveLoadGroupCb(loadGroupCbIecModel, graph);
                }
            }
        }

        private void SetLoadGroupCbStatusIec(LoadGroupIecModel loadGroupModel, IReadOnlyGroup loadGroupCbGroup)
        {
            var calculatedResultingCurrent = LoadGroupHelper.GetLoadGroupSumCurrent(loadGroupModel, false);
            SetLoadGroupCbStatus(loadGroupCbGroup, calculatedResultingCurrent.As(Cyravex.Shared.Units.Unit.Ampere), loadGroupModel?.LoadGroupProtector);
        }

        /// <summary>
        /// Three outcomes: no device gives an error; a manual rating below the sum gives a warning
        /// carrying the sum formatted for the current culture; otherwise Ok with empty texts. For
        /// example, a manual 32 A rating against a 40 A sum warns, while automatic rating is Ok.
        /// Each result navigates to the group.
        /// </summary>
        private void SetLoadGroupCbStatus(IReadOnlyGroup loadGroupCbGroup, Cyravex.Shared.Units.ValueWithUnit calculatedResultingCurrent, ILoadGroupCb loadGroupCbModel)
        {
            DeviceStatusResult deviceStatus;
            if (loadGroupCbGroup.GetDevices().FirstOrDefault() is null)
            {
                deviceStatus = new DeviceStatusResult("LoadGroupCbNotValidWarningTitle", "LoadGroupCbNotValidWarningMessage", CalculationResultType.Error);
            }
            else
            {
                if (!loadGroupCbModel.CalculateLoadGroupCbRatedCurrentAutomatically && loadGroupCbModel.LoadGroupCbRatedCurrent < calculatedResultingCurrent)
                {
                    deviceStatus = new DeviceStatusResult("Information", "ResultCurrentOfAllFeederIresSetManuallyWarningText", calculatedResultingCurrent?.AsDisplayValue(m_TextProvider?.GetCurrentCulture()), CalculationResultType.Warning);
                }
                else
                {
                    deviceStatus = new DeviceStatusResult(string.Empty, string.Empty, CalculationResultType.Ok);
                }
            }

            deviceStatus.NavigationCallback = navigationService =>
            {
                navigationService.Navigate(loadGroupCbGroup);
            };

            m_StatusCalculationService.UpdateResult(loadGroupCbGroup, deviceStatus.Guid, deviceStatus);
        }

        /// <summary>
        /// Thin lookup through the repository by load group.
        /// </summary>
        private ILoadGroupCb GetLoadGroupCbByLoadGroup(IReadOnlyGroup loadGroupGroup)
        {
            var loadGroupCb = m_LoadGroupCbIecRepository.GetloadGroupCb(loadGroupGroup);
            return loadGroupCb;
        }

        /// <summary>
        /// Thin save through the repository; callers decide when a save is due.
        /// </summary>
        private void SaveLoadGroupCb(ILoadGroupCb loadGroupCbModel, IGraph graph)
        {
            m_LoadGroupCbIecRepository.SaveLoadGroupCb(loadGroupCbModel, graph);
        }
    }
}
