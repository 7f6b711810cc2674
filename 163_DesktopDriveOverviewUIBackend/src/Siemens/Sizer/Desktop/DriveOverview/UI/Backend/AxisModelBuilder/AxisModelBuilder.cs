/*
 * Builds the drive overview's per-axis display data from the current project. GetAxisData walks
 * the project's axes, skips those filtered out of the overview and hands each one to
 * CreateAxisModel. CreateAxisModel uses the private Create and Fill helpers to add mechanics,
 * converter or motor module, motion controller, motor, DC link, notes and load-distribution data.
 * The helpers get module names from the module name resolver, icons from ArticleImageProvider and
 * states from StateBuilder. Three id lists held by the builder are cleared and refilled on each
 * GetAxisData call, so the helpers' index lookups rely on GetAxisData filling them first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Desktop.DriveOverview.UI.Backend;
using Desktop.DriveOverview.UI.Backend.DeviceModels;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Backend.Helpers;
using Desktop.DriveOverview.UI.Backend.Helpers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Common.UI.Frontend;

namespace Desktop.DriveOverview.UI.Backend.AxisModelBuilder
{
    /// <summary>
    /// Apart from the sorting mode, the only state kept between calls is the three id lists, which
    /// are cleared at the start of every GetAxisData call, so two calls running at the same time
    /// would clear and fill the same lists.
    /// </summary>
    public class AxisModelBuilder
    {
        private readonly ISizerModuleNameResolver _moduleNameResolver;
        private readonly ISS_GetImageId _getImageId;
        private readonly IProject _project;
        /// <summary>
        /// Motion controller ids in the order the project returns them; a controller's position
        /// here becomes its AssociatedIndex in CreateMotionControlModel.
        /// </summary>
        private readonly List<string> _controllerIds;
        /// <summary>
        /// Distinct parent ids in the order they are first met while walking the axes; each
        /// position is turned into the generated ParentId of the axes under that parent.
        /// </summary>
        private readonly List<string> _groups;
        /// <summary>
        /// DC link ids used only for IndexOf lookups in CreateDcLinkModel, where a link's position
        /// becomes its AssociatedIndex.
        /// </summary>
        private readonly List<string> _dcLinks;
        /// <summary>
        /// One comparer is reused across calls; GetAxisData sets its SortingMode before every sort.
        /// </summary>
        private readonly AxisOrderingComparer _axisOrderingComparer;
        private readonly ISizerGlobalization _sizerGlobalization;

        public AxisModelBuilder(
            ISizerModuleNameResolver moduleNameResolver,
            ISS_GetImageId getImageId,
            IProject project,
            ISizerGlobalization globalization)
        {
            _moduleNameResolver = moduleNameResolver;
            _getImageId = getImageId;
            _project = project;
            // The lists are created once here and cleared at the start of GetAxisData, so every
            // build starts its indexes again at 0.
            _controllerIds = new List<string>();
            _groups = new List<string>();
            _dcLinks = new List<string>();
            _axisOrderingComparer = new AxisOrderingComparer();
            _sizerGlobalization = globalization;
        }

        /// <summary>
        /// Get axis data according to axes in current project and project settings.
        /// </summary>
        /// <returns><see cref="Siemens.Sizer.Desktop.DriveOverview.UI.Backend.DeviceModels.AxisData"/></returns>
        public AxisData GetAxisData()
        {
            // Clearing first keeps ids from an earlier build from shifting the indexes of this
            // one.
            _controllerIds.Clear();
            _groups.Clear();
            _dcLinks.Clear();
            // The sorting mode is read from the project settings on every call, so a change saved
            // there applies to the next build.
            _axisOrderingComparer.SortingMode = _project.ProjectSettings.ReadSetting<DriveOverViewSorting>("DriveOverviewToolbar_SelectedSortingMode");

            // Controllers are collected before the axis loop because hasControllers and the
            // controller indexes used during model creation depend on this list.
            IEnumerable<string> motionControllerIds = _project.GetMotionControllers().Select(c => c.MotionControlID);
            _controllerIds.AddRange(motionControllerIds);

            AxisData axisData = new AxisData();

            foreach (IAxis axis in _project.GetAxes())
            {
                if (axis.GetAxisIsFilteredInOverview()) continue;

                // Item1 is the axis path whose last segment becomes the name; Item2 is the raw
                // parent id that is grouped below.
                var tuple = axis.GetFullPathAndParentId();
                var fullAxisPath = tuple.Item1;
                var parentId = tuple.Item2;


                // Each parent id is stored once, in first-seen order. Example: axes with parents
                // A, B, A get indexes 0, 1, 0, so both axes under A end up with the same generated
                // ParentId.
                if (!_groups.Contains(parentId))
                {
                    _groups.Add(parentId);
                }

                parentId = AxisDeviceNameGenerator.GenerateDeviceName(_groups.IndexOf(parentId));

                // The controller list does not change inside the loop, so this flag has the same
                // value for every axis.
                bool hasControllers = _controllerIds.Count > 0;

                // The DC links are fetched again for each axis and their non-null ids appended
                // again, so ids repeat in the list. IndexOf returns the first match, so a link's
                // index is its position among non-null ids in one enumeration. Example: links L1,
                // a link with a null id, L2 give L1 index 0 and L2 index 1.
                IEnumerable<IDCLink> dcLinks = _project.GetDCLinksInProject();
                foreach (IDCLink dcLink in dcLinks)
                {
                    if (dcLink.Id != null)
                        _dcLinks.Add(dcLink.Id);
                }

                // The load group id is null when the axis has no load group; it is passed on as
                // the mechanics container id.
                AxisModel axisModel = CreateAxisModel(fullAxisPath, axis.Id, axis.GetLoadAdapter().GetLoadGroup()?.Id, parentId, hasControllers, dcLinks);
                axisData.AxisList.Add(axisModel);
            }

            // Sorting happens once after every model is built, so the final order follows the
            // comparer and not the order of the project's axis list.
            axisData.AxisList.Sort(_axisOrderingComparer);
            return axisData;
        }

        /// <summary>
        /// Checks run in a fixed order: imported load cycle, then constant load, then load
        /// characteristic. The first match sets both outputs and returns. Any other load cycle gets
        /// the general load cycle module and the discontinuous motion icon.
        /// </summary>
        private void GetDefaultModuleForLoadCycles(ILoadCycle loadCycle, out string module, out string icon)
        {
            if (loadCycle.IsLoadCycleImport())
            {
                module = _moduleNameResolver.ResolveFullName(SizerModule.LoadCycleImportProperties);

                icon = "ID_icon_ImportedDiscontinuousMotion";
                return;
            }

            if (loadCycle.IsConstantLoad())
            {
                module = _moduleNameResolver.ResolveFullName(SizerModule.ConstantLoadProperties);

                icon = "ID_icon_LoadConstant";
                return;
            }
            if (loadCycle.IsLoadCharacteristic())
            {
                module = _moduleNameResolver.ResolveFullName(SizerModule.LoadCharacteristicProperties);

                icon = "ID_icon_LoadCharacteristic";
                return;
            }

            module = _moduleNameResolver.ResolveFullName(SizerModule.LoadCycleProperties);

            icon = "ID_icon_DiscontinuousMotion";
        }

        /// <summary>
        /// Create axis model.
        /// </summary>
        /// <param name="axisPath">Full path of the axis</param>
        /// <param name="axisId">Axis Id</param>
        /// <param name="loadContainer">Id of the load group of the axis</param>
        /// <param name="parentId">Generated name of the parent group</param>
        /// <param name="hasControllers">Bool type which tells if there are controllers in project</param>
        /// <param name="dcLinks">Dc link associated to user project</param>
        /// <returns><see cref="Siemens.Sizer.Desktop.DriveOverview.UI.Backend.DeviceModels.AxisModel"/></returns>
        private AxisModel CreateAxisModel(
            string[] axisPath,
            string axisId,
            string loadContainer,
            string parentId,
            bool hasControllers,
            IEnumerable<IDCLink> dcLinks)
        {
            // Fields that need only the path and id are set first. Name is the trimmed last path
            // segment and Tooltip joins all segments with " > ". Example: path ["Line", "Belt "]
            // gives Name "Belt" and Tooltip "Line > Belt ". Last() throws on an empty path.
            AxisModel axisModel = new AxisModel()
                      {
                          AxisId = axisId,
                          ParentId = parentId,
                          Name = axisPath.Last().Trim(),
                          Tooltip = string.Join(" > ", axisPath),
                          IsMultiAxis = false,
                          MotorCount = GetMotorCount(axisId),
                      };
            // If the axis cannot be found, the model is returned with only the fields above.
            // MotorCount is then 0 because GetMotorCount does the same lookup.
            IAxis axis = _project?.GetAxis(axisId);
            if (axis == null)
            {
                return axisModel;
            }

            // Notes are limited to 100 characters and 5 lines; SetNotes describes how truncation
            // works.
            SetNotes(axis.GetNotes(), 100, 5, axisModel);

            // Only one mechanics variant is built, in this order of precedence: spindle with load
            // points, then load cycle, then mechanical system and motion profile. The last one
            // also runs when the axis has no load group.
            ISpindleWithLoadPoints spindle = axis.GetLoadAdapter().GetLoadGroup()?.GetSpindleWithLoadPoints();
            ILoadCycle loadCycle = axis.GetLoadAdapter().GetLoadGroup()?.GetLoadCycle();
            if (spindle != null)
            {
                CreateSpindleWithLoadPointsModel(axisModel, axis, spindle);
            }
            else if (loadCycle != null)
            {
                CreateLoadCycleModel(axisModel, axis, loadCycle);
            }
            else
            {
                CreateMechanicsAndMotionProfileModel(loadContainer, axisModel, axis);
            }


            // The drive type chooses the power part. Single axes may get a frequency converter.
            // All other types are treated as multi-axis and may get a motor module.
            AxisDriveType type = axis.GetPortfolioSettings().GetAxisDriveType();
            if (type.IsSingleAxis())
            {
                IFrequencyConverter fc = axis.GetFrequencyConverter();
                // NoFreqConv is set first and replaced only when a converter exists, so a single
                // axis always leaves this branch with a status.
                axisModel.FreqConvOrMoMoStatus = FreqConvOrMoMoState.NoFreqConv;

                if (fc != null)
                {
                    axisModel.FreqConvOrMoMoStatus = FreqConvOrMoMoState.HasFreqConv;

                    CreateConverterModel(axisModel, axis, fc);
                }
            }
            else
            {
                axisModel.IsMultiAxis = true;
                // Multi-axis models start at NoMoMo. FillMotorModuleModel or the combi switch
                // below may replace it.
                axisModel.FreqConvOrMoMoStatus = FreqConvOrMoMoState.NoMoMo;

                CombiSlotType? combiSlotType = axis.GetCombiSlotType();
                // Without a combi slot type the motor module is looked up as usual. Combi types
                // with an internal module only set the status, and the other slots leave it at NoMoMo.
                if (combiSlotType == null)
                {
                    FillMotorModuleModel(axisModel, axis);
                }
                else
                {
                    switch (combiSlotType)
                    {
                        // The spindle and feed slots are the Combi's internal motor modules, the expansion slots external ones.
                        case CombiSlotType.Spindle:
                        case CombiSlotType.Feed1:
                        case CombiSlotType.Feed2:
                        case CombiSlotType.Feed3:
                            axisModel.FreqConvOrMoMoStatus = FreqConvOrMoMoState.CombiInternalMoMo;
                            break;
                        case CombiSlotType.Expansion1:
                        case CombiSlotType.Expansion2:
                            FillMotorModuleModel(axisModel, axis);
                            break;
                        default:
                            break;
                    }
                }

            }

            // A controller model is built only when the project returns info with a non-null
            // controller id. Otherwise MotionController stays unset.
            MotionControlInfo controlInfo = _project?.GetMotionControlFromAxis(axisId);
            if (controlInfo?.MotionControlID != null)
            {
                CreateMotionControlModel(axisModel, axis, controlInfo);
            }

            // This has to run after CreateMotionControlModel because it reads
            // axisModel.MotionController.
            axisModel.MotionControlStatus = GetAxisMotionControlStatus(hasControllers, axisModel);

            DeviceModel motor = null;
            DeviceModel momo = null;
            // These defaults remain when no motor branch sets them, so Drive can be built with a
            // null motor and NoMotor state.
            MotorState motorState = MotorState.NoMotor;
            
            // Axes with an alien motor get their state from the alien motor and the portfolio flag
            // only. A motor model is built only when that motor exists.
            if (axis.IsAxisWithAlienMotor())
            {
                IAlienMotor alienMotor = axis.GetAlienMotor();
                bool hasBaseType = axis.GetPortfolioSettings().GetPortfolioSelectionVisited();

                motorState = StateBuilder.GetMotorState(alienMotor, hasBaseType);

                if (alienMotor != null)
                {
                    motor = CreateAlienMotorModel(axis, true, motorState);
                }
            }
            else
            {
                IMotor motorPc = axis.GetMotor();
                GearboxPortfolio gearbox = axis.GetPortfolioSettings().GetGearBoxForPortfolio();
                bool hasBaseType = axis.GetPortfolioSettings().GetPortfolioSelectionVisited();
                PortfolioInstallation installation = axis.GetPortfolioSettings().GetPortfolioInstallation();
                PortfolioFcMounting fcMounting = axis.GetPortfolioSettings().GetPortfolioFcMounting();

                // Axes on an extra-low-voltage supply use a separate state rule. It takes motor
                // presence, drive type, the gearbox enabled flag and the portfolio flag, not the
                // installation and mounting settings used by the other rule.
                motorState = axis.IsAxis4ExtraLowVoltageSupplySystem()
                        ? StateBuilder.GetElvMotorState(motorPc != null, type, gearbox.IsEnabled, hasBaseType)
                        : StateBuilder.GetMotorState(motorPc, gearbox, hasBaseType, installation, fcMounting);

                if (motorPc != null)
                {
                    motor = CreateMotorModel(axis, motorPc, motorState, ref momo);
                }
            }

            // With no DC links in the project the axis cannot be assigned at all. Otherwise
            // CreateDcLinkModel chooses between Assigned and NotAssigned.
            if (!dcLinks.Any())
            {
                axisModel.DcLinkStatus = AssignableState.NotAssignable;
            }
            else
            {
                CreateDcLinkModel(axisId, dcLinks, axisModel);
            }

            axisModel.Drive = new DriveModel(motor, null, motorState, axis.IsAxisWithAlienMotor());

            // A non-leading axis is grouped under its gantry partner's id. The main/sub check
            // below runs second, so when both apply, its group replaces this one.
            if (axis.IsLeadingAxis() == false)
            {
                IReadOnlyAxis leadingAxis = axis.GetOtherGantryAxis();
                axisModel.LoadDistributionGroup = new LoadDistributionGroupModel(leadingAxis.Id);
            }

            if (axis.IsMainAxis() == false)
            {
                IReadOnlyAxis mainAxis = axis.GetOtherMainSubAxis();
                axisModel.LoadDistributionGroup = new LoadDistributionGroupModel(mainAxis.Id);
            }

            axisModel.IsLoadDistributionAxis = axis.IsLoadDistributionAxis();

            return axisModel;
        }

        /// <summary>
        /// HasMoMo and the device model are set only when the axis has a motor module. Otherwise
        /// the status is left as the caller set it, NoMoMo.
        /// </summary>
        private void FillMotorModuleModel(AxisModel axisModel, IAxis axis)
        {
            IReadOnlyMotorModule momo = axis.GetMotorModule();
            if (momo != null)
            {
                axisModel.FreqConvOrMoMoStatus = FreqConvOrMoMoState.HasMoMo;
                CreateMotorModuleModel(axisModel, axis, momo);
            }
        }

        /// <summary>
        /// Create DcLink model.
        /// </summary>
        /// <param name="axisId">Axis Id</param>
        /// <param name="dclinks">IEnumerable of DCLinks</param>
        /// <param name="axisModel"><see cref="AxisModel"/></param>
        private void CreateDcLinkModel(
            string axisId,
            IEnumerable<IDCLink> dclinks,
            AxisModel axisModel)
        {
            // The first link whose assigned axes contain this axis id wins. If an axis appears in
            // several links, enumeration order decides.
            IDCLink link = dclinks.FirstOrDefault(dclink => dclink.GetAssignedAxes().Contains(axisId));

            if (link == null)
            {
                axisModel.DcLink = null;
                axisModel.DcLinkStatus = AssignableState.NotAssigned;
            }
            else
            {
                axisModel.DcLinkStatus = AssignableState.Assigned;
                // The index comes from _dcLinks, so GetAxisData must have filled that list before
                // this runs.
                string associatedIndex = AxisDeviceNameGenerator.GenerateDeviceName(_dcLinks.IndexOf(link.Id));

                // IsLastDcLinkOfMultiAxisGroup is true only when this link is the only one in the
                // list with its ParentId. Example: two links sharing parent P both get false; a
                // link alone under its parent gets true.
                axisModel.DcLink = new DcLinkModel()
                {
                    DcLinkId = link.Id,
                    Name = link.Name,
                    DefaultModule = _moduleNameResolver.ResolveFullName(SizerModule.DcLinkProperties),
                    AssociatedIndex = associatedIndex,
                    IsLastDcLinkOfMultiAxisGroup = dclinks.Where(dclink => dclink.ParentId == link.ParentId).Count() == 1
                };
            }
        }

        /// <summary>
        /// NotAssignable when the project has no controllers. NotAssigned when the axis has no
        /// controller model or an empty controller id. Otherwise Assigned.
        /// </summary>
        private AssignableState GetAxisMotionControlStatus(bool projectHasControllers, AxisModel axisModel)
        {
            if (!projectHasControllers)
            {
                return AssignableState.NotAssignable;
            }
            else
            {
                if (axisModel.MotionController == null || string.IsNullOrEmpty(axisModel.MotionController.ControllerId))
                {
                    return AssignableState.NotAssigned;
                }
                else
                {
                    return AssignableState.Assigned;
                }
            }
        }

        /// <summary>
        /// Only the NoMotor and Motor states get a properties module and a motor image. Every other
        /// state gets a device model with empty module and icon but the same ids and base-type
        /// flag.
        /// </summary>
        private DeviceModel CreateAlienMotorModel(IAxis axis, bool hasBaseType, MotorState motorState)
        {
            switch (motorState)
            {
                case MotorState.NoMotor:
                case MotorState.Motor:
                    return new DeviceModel
                    {
                        ParentId = axis.Id,
                        DeviceId = axis.GetMotorDeviceId(),
                        DefaultModule = _moduleNameResolver.ResolveFullAxisModuleName(axis.GetMotorDeviceId(), SizerAxisModule.AbstractProperties),
                        Icon = ArticleImageProvider.GetArticleImageIdForMotor(axis.GetProduct(ProductType.Motor), _getImageId),
                        AdditionalIcon = string.Empty,
                        Tooltip = string.Empty,
                        TooltipParameter = string.Empty,
                        HasBaseType = hasBaseType
                    };
                default:
                    return new DeviceModel
                    {
                        ParentId = axis.Id,
                        DeviceId = axis.GetMotorDeviceId(),
                        DefaultModule = string.Empty,
                        Icon = string.Empty,
                        AdditionalIcon = string.Empty,
                        Tooltip = string.Empty,
                        TooltipParameter = string.Empty,
                        HasBaseType = hasBaseType
                    };
            }
        }

        /// <summary>
        /// The motor state picks the properties module and image source. Plain and adapter states
        /// use the motor image, transmission states the geared-motor image, and drive-system states
        /// the drive-system module. Wall-mounted drive systems also get a second icon for the
        /// inverter part. Unlisted states leave the module and icons empty.
        /// </summary>
        private DeviceModel CreateMotorModel(IAxis axis, IMotor motor, MotorState motorState, ref DeviceModel adapterGearboxModel)
        {
            // Item1 becomes the tooltip and Item2 its parameter, here and in CreateConverterModel.
            Tuple<string, string> productFilters = ProductFilterProvider.GetProductFilterStatuses(motor);
            DeviceModel motorModel;
            string defaultModule;
            string articleImageId;
            string articleAdditionalImageId;
            switch (motorState)
            {
                case MotorState.NoMotor:
                case MotorState.NoMotorWithAdapter:
                case MotorState.Motor:
                case MotorState.MotorWithAdapter:
                    defaultModule = _moduleNameResolver.ResolveFullAxisModuleName(axis.GetMotorDeviceId(), SizerAxisModule.AbstractProperties);
                    articleImageId = ArticleImageProvider.GetArticleImageIdForMotor(axis.GetProduct(ProductType.Motor), _getImageId);
                    articleAdditionalImageId = string.Empty;
                    break;
                case MotorState.NoMotorWithTransmission:
                case MotorState.MotorWithTransmission:
                    defaultModule = _moduleNameResolver.ResolveFullAxisModuleName(axis.GetMotorDeviceId(), SizerAxisModule.AbstractProperties);
                    articleImageId = ArticleImageProvider.GetArticleImageIdForGearedMotor(axis.GetProduct(ProductType.Motor), _getImageId);
                    articleAdditionalImageId = string.Empty;
                    break;
                case MotorState.NoDriveSystem:
                case MotorState.DriveSystemMotorMounted:
                    defaultModule = _moduleNameResolver.ResolveFullName(SizerModule.DriveSystemProperties);
                    articleImageId = ArticleImageProvider.GetArticleImageIdForDriveSystem(axis.GetProduct(ProductType.Motor), _getImageId);
                    articleAdditionalImageId = string.Empty;
                    break;
                case MotorState.DriveSystemWallMounted:
                    defaultModule = _moduleNameResolver.ResolveFullName(SizerModule.DriveSystemProperties);
                    articleImageId = ArticleImageProvider.GetArticleImageIdForWallMountedDriveSystem(axis.GetProduct(ProductType.Motor), _getImageId, "Motor");
                    articleAdditionalImageId = ArticleImageProvider.GetArticleImageIdForWallMountedDriveSystem(axis.GetProduct(ProductType.Motor), _getImageId, "Inverter");
                    break;
                default:
                    defaultModule = string.Empty;
                    articleImageId = string.Empty;
                    articleAdditionalImageId = string.Empty;
                    break;
            }

            motorModel = new DeviceModel
            {
                ParentId = axis.Id,
                DeviceId = motor.Id,
                DefaultModule = defaultModule,
                Icon = articleImageId,
                AdditionalIcon = articleAdditionalImageId,
                Tooltip = productFilters.Item1,
                TooltipParameter = productFilters.Item2,
                HasBaseType = motor.GetSelectedBaseTypeDataId() != null
            };

            // Adapter states also produce a second model, written to the caller's variable through
            // ref. It shares the motor's id, module and tooltip but uses the adapter-gearbox
            // image.
            if (motorState == MotorState.NoMotorWithAdapter ||
                motorState == MotorState.MotorWithAdapter)
            {
                adapterGearboxModel = new DeviceModel
                {
                    ParentId = axis.Id,
                    DeviceId = motor.Id,
                    DefaultModule = defaultModule,
                    Icon = ArticleImageProvider.GetArticleImageIdForAdapterGearedMotor(axis.GetProduct(ProductType.Motor), _getImageId, "AdapterGearbox"),
                    Tooltip = productFilters.Item1,
                    TooltipParameter = productFilters.Item2,
                    HasBaseType = motor.GetSelectedBaseTypeDataId() != null
                };
            }

            return motorModel;
        }

        /// <summary>
        /// Returns 0 when the axis cannot be found; otherwise it is the motor count from the axis's
        /// load distribution settings.
        /// </summary>
        private int GetMotorCount(string axisId)
        {
            IAxis axis = _project.GetAxis(axisId);
            return axis?.GetLoadDistributionSettings().GetNumberOfMotors() ?? 0;
        }

        private void CreateMotionControlModel(
            AxisModel axisModel,
            IAxis axis,
            MotionControlInfo motionControlInfo)
        {
            // The associated index is the controller's position in _controllerIds, which
            // GetAxisData fills before any axis is processed.
            string associatedIndex = AxisDeviceNameGenerator.GenerateDeviceName(_controllerIds.IndexOf(motionControlInfo.MotionControlID));

            Shared.Common.DomainModel.Commons.Enums.AxisType? axisType = axis.GetAxisType();
            // This default stays when the axis has no axis type. A type missing from the switch
            // gets Unknown with an empty text id instead.
            Tuple<AxisTechnology, string> axisTechnology = new Tuple<AxisTechnology, string>(AxisTechnology.NotSpecified, "ID_NoSelection");
            if (axisType != null)
            {
                switch (axisType)
                {
                    case Shared.Common.DomainModel.Commons.Enums.AxisType.PlcS71500PositionAxis:
                        axisTechnology = new Tuple<AxisTechnology, string>(AxisTechnology.PositioningAxis, "ID_Positioning_Axis");
                        break;
                    case Shared.Common.DomainModel.Commons.Enums.AxisType.PlcS71500SpeedAxis:
                        axisTechnology = new Tuple<AxisTechnology, string>(AxisTechnology.SpeedAxis, "ID_Speed_Axis");
                        break;
                    case Shared.Common.DomainModel.Commons.Enums.AxisType.PlcS71500SynchronousAxis:
                        axisTechnology = new Tuple<AxisTechnology, string>(AxisTechnology.SynchronousAxis, "ID_Synchronous_Axis");
                        break;
                    case Shared.Common.DomainModel.Commons.Enums.AxisType.NcInterpolationAxis:
                        axisTechnology = new Tuple<AxisTechnology, string>(AxisTechnology.FeedAxis, "ID_Feed_Axis");
                        break;
                    case Shared.Common.DomainModel.Commons.Enums.AxisType.ExternalPlcAuxiliaryAxis:
                        axisTechnology = new Tuple<AxisTechnology, string>(AxisTechnology.ExternalPlcAuxiliaryAxis, "ID_ExternalPlcAuxiliary_Axis");
                        break;
                    case Shared.Common.DomainModel.Commons.Enums.AxisType.NcInterpolationSpindle:
                        axisTechnology = new Tuple<AxisTechnology, string>(AxisTechnology.MainAxis, "ID_Main_Axis");
                        break;
                    case Shared.Common.DomainModel.Commons.Enums.AxisType.NcAuxiliarySpindle:
                        axisTechnology = new Tuple<AxisTechnology, string>(AxisTechnology.NcAuxiliarySpindle, "ID_NcAuxiliary_Spindle_Axis");
                        break;
                    case Shared.Common.DomainModel.Commons.Enums.AxisType.NcPositionAxis:
                        axisTechnology = new Tuple<AxisTechnology, string>(AxisTechnology.NcPositionAxis, "ID_NcPosition_Axis");
                        break;
                    case Shared.Common.DomainModel.Commons.Enums.AxisType.DriveControlledAxis:
                        axisTechnology = new Tuple<AxisTechnology, string>(AxisTechnology.DriveControlledAxis, "ID_DriveControlledAxis");
                        break;
                    default:
                        axisTechnology = new Tuple<AxisTechnology, string>(AxisTechnology.Unknown, "");
                        break;
                }
            }

            // The translated format text is filled with the controller name as argument 0 and the
            // translated technology text as argument 1.
            string controllertooltip = _sizerGlobalization.GetTranslatedText("ID_DriveOverview_Controller_Tooltip_Format", _sizerGlobalization.GetCurrentCulture(), true);
            string techstring = _sizerGlobalization.GetTranslatedText(axisTechnology.Item2, _sizerGlobalization.GetCurrentCulture(), true);
            string tooltip = string.Format(controllertooltip, motionControlInfo.Name, techstring);

            axisModel.MotionController = new MotionControllerModel()
            {
                ControllerId = motionControlInfo.MotionControlID,
                AssociatedIndex = associatedIndex,
                Technology = axisTechnology.Item1,
                Tooltip = tooltip
            };
        }

        private void CreateConverterModel(
            AxisModel axisModel,
            IAxis axis,
            IFrequencyConverter frequencyConverter)
        {
            Tuple<string, string> productFilters = ProductFilterProvider.GetProductFilterStatuses(frequencyConverter);
            // HasBaseType is true when the converter has a selected base type data id.
            axisModel.FrequencyConverterOrMoMo = new DeviceModel
            {
                ParentId = axis.Id,
                DeviceId = frequencyConverter.Id,
                DefaultModule = _moduleNameResolver.ResolveFullName(SizerModule.ConverterProperties),
                Icon = ArticleImageProvider.GetArticleImageIdForFrequencyConverter(axis.GetProduct(ProductType.FreqConv), _getImageId),
                Tooltip = productFilters.Item1,
                TooltipParameter = productFilters.Item2,
                HasBaseType = frequencyConverter.GetSelectedBaseTypeDataId() != null
            };
        }

        private void CreateMotorModuleModel(AxisModel axisModel, IAxis axis, IReadOnlyMotorModule momo)
        {
            // The motor module has no product filter tooltip. HasBaseType depends on a selected
            // base type order number.
            axisModel.FrequencyConverterOrMoMo = new DeviceModel
            {
                ParentId = axis.Id,
                DeviceId = momo.Id,
                DefaultModule = _moduleNameResolver.ResolveFullName(SizerModule.MotorModuleProperties),
                Icon = ArticleImageProvider.GetArticleImageIdForMotorModule(axis.GetProduct(ProductType.MoMo), _getImageId),
                Tooltip = string.Empty,
                TooltipParameter = string.Empty,
                HasBaseType = momo.GetSelectedBaseTypeOrderNumber() != null
            };
        }

        private void CreateMechanicsAndMotionProfileModel(string loadContainer, AxisModel axisModel, IAxis axis)
        {
            // The mechanical system and the motion profile are optional and handled separately, so
            // either device model can be null when it reaches MechanicsModel.
            IMechanicalSystem mechHandle = axis.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem();
            DeviceModel mechanicModel = null;

            DeviceModel motionProfileModel = null;

            string mechanicalSystemIcon = string.Empty;
            MechanicalSystemDefinition mechanicalSystemDefinition = null;

            if (mechHandle != null)
            {
                mechanicModel = new DeviceModel
                {
                    ParentId = axis.Id,
                    DeviceId = mechHandle.Id,
                    DefaultModule = _moduleNameResolver.ResolveFullName(SizerModule.MechanicsProperties),
                };

                // The definition is used twice: its icon id for the mechanics, and its model type
                // for the motion profile icon. Both stay null when the lookup fails.
                mechHandle.TryGetMechanicalSystemDefinition(out mechanicalSystemDefinition);

                mechanicalSystemIcon = mechanicalSystemDefinition?.DriveOverviewIconId;
            }

            IMotionProfile motionProfileHandle = axis.GetLoadAdapter().GetLoadGroup()?.GetMotionProfile();

            if (motionProfileHandle != null)
            {
                motionProfileModel = new DeviceModel
                {
                    ParentId = axis.Id,
                    DeviceId = motionProfileHandle.Id,
                    Icon = GetMotionProfileIcon(mechanicalSystemDefinition, motionProfileHandle),
                    DefaultModule = _moduleNameResolver.ResolveFullName(SizerModule.MotionProfileProperties),
                };
            }

            // loadContainer, the load group id, is the container id here. The load cycle and
            // spindle variants use their own ids instead.
            axisModel.Mechanics = new MechanicsModel(loadContainer, mechanicModel, motionProfileModel, mechanicalSystemIcon);

            // The mechanics state is derived from the finished MechanicsModel, so it must be
            // computed after Mechanics is assigned. The same order applies in the other two
            // mechanics builders.
            axisModel.AxisMechanicsState = StateBuilder.GetMechanicsState(axisModel.Mechanics);
        }
        private void CreateLoadCycleModel(AxisModel axisModel, IAxis axis, ILoadCycle loadCycle)
        {
            string defaultModule;
            string icon;
            // The load cycle type decides both the properties module and the icon in one call.
            this.GetDefaultModuleForLoadCycles(loadCycle, out defaultModule, out icon);
            DeviceModel mechanicModel = new DeviceModel
            {
                ParentId = axis.Id,
                DeviceId = loadCycle.Id,
                DefaultModule = defaultModule,
            };
            // For load cycles the cycle's own id is both the container id and the device id.
            axisModel.Mechanics = new MechanicsModel(loadCycle.Id, mechanicModel, icon);


            axisModel.AxisMechanicsState = StateBuilder.GetMechanicsState(axisModel.Mechanics);
        }

        private void CreateSpindleWithLoadPointsModel(AxisModel axisModel, IAxis axis, ISpindleWithLoadPoints spindle)
        {
            // Spindles with load points use a fixed icon and the spindle id as both container and
            // device id.
            axisModel.Mechanics = new MechanicsModel(spindle.Id, new DeviceModel
            {
                ParentId = axis.Id,
                DeviceId = spindle.Id,
                DefaultModule = _moduleNameResolver.ResolveFullName(SizerModule.SpindleWithLoadPointsProperties),
            }, "ID_icon_MechanicalSystem_DriveOverview_SpindleWithLoadPoints", true);

            axisModel.AxisMechanicsState = StateBuilder.GetMechanicsState(axisModel.Mechanics);
        }

        private string GetMotionProfileIcon(MechanicalSystemDefinition mechanicalSystemDefinition, IMotionProfile motionProfile)
        {
            // The mechanical system's model type is used when a definition exists. Only without
            // one does the motion profile's assigned type apply. If neither is available the type
            // stays Undefined and no icon is returned.
            ModelType modelType = ModelType.Undefined;

            if (mechanicalSystemDefinition != null)
            {
                modelType = mechanicalSystemDefinition.ModelType;
            }
            else if (motionProfile != null)
            {
                modelType = motionProfile.GetAssignedModelType();
            }

            // Both linear model kinds share the continuous motion icon and rotary models get the
            // rotary icon. Any other type returns an empty string.
            switch (modelType)
            {
                case ModelType.LinearModel:
                case ModelType.LinearDrivenModel:
                    return "ID_icon_ContinuousMotion";
                case ModelType.RotaryModel:
                    return "ID_icon_RotaryMotion";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns the product of every element's GearRatio entry as text, or null when there is no
        /// transmission or no element has such an entry.
        /// </summary>
        private string GetGearRatioFromTransmission(Transmission transmission)
        {
            if (transmission == null)
            {
                return null;
            }

            double? result = null;

            foreach (ITransmissionElement transmissionElement in transmission.Elements)
            {
                double? gearRatio = transmissionElement.ParameterEntries.FirstOrDefault(a => a?.Name == "GearRatio")?.Value;
                if (gearRatio == null)
                {
                    continue;
                }
                // The product starts at 1 only when the first ratio is found, so elements without
                // a ratio are skipped and null stays null if none is found.
                result ??= 1.0;
                result *= gearRatio;
            }

            if (result != null)
            {
                // Rounded to three decimals with invariant culture, so the decimal separator is
                // always a dot. Example: ratios 3 and 1/9 give 0.3333… and return "0.333".
                return Math.Round((double)result, 3).ToString(CultureInfo.InvariantCulture);
            }

            return null;
        }

        private void SetNotes(string originalNotes, int maxLength, int maxLines, AxisModel axisModel)
        {
            // Null notes are treated as empty, and leading and trailing whitespace is removed
            // before any length check.
            originalNotes = (originalNotes ?? string.Empty).Trim();

            if (originalNotes.Length == 0)
            {
                axisModel.Notes = string.Empty;
                axisModel.IsNotesTruncated = false;
            }
            else
            {
                string[] truncatedString = originalNotes.Substring(0, Math.Min(maxLength + 1, originalNotes.Length)).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                axisModel.Notes = string.Join(Environment.NewLine, truncatedString.Take(maxLines));

                // Truncation is detected by comparing lengths. Any dropped character or line makes
                // the kept text shorter than the trimmed original.
                if (originalNotes.Length == axisModel.Notes.Length)
                {
                    axisModel.IsNotesTruncated = false;
                }
                else
                {
                    axisModel.IsNotesTruncated = true;
                }
            }

            if (axisModel.IsNotesTruncated)
            {
                // A truncated note is cut back to its last space so no partial word remains.
                // Without a space the text is kept as is, and "..." is appended in both cases.
                int trimIndex = axisModel.Notes.LastIndexOf(" ", StringComparison.Ordinal);
                if (trimIndex >= 0)
                {
                    axisModel.Notes = axisModel.Notes.Substring(0, trimIndex);
                }

                axisModel.Notes = axisModel.Notes + "...";
            }
        }
    }
}
