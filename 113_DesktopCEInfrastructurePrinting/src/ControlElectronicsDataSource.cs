/*
 * Builds the printable text for an axis and its control electronics: controller name, closed-loop
 * control mode, cycle clock, safety function names, and the control unit name with its fieldbus
 * interface type. Every lookup goes through the injected project, and the control unit is found by
 * following the axis to its assigned control unit id. For the interface type, order numbers and a
 * config context (CPU order number, CNC software, first line module, axes) are handed to the
 * configurator. The fieldbus entry of the resulting status is then mapped to a translated text. A
 * missing axis, unit or entry yields an empty string or empty sequence rather than an exception,
 * and texts and number formats follow the base FormatHelper's culture.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Siemens.Sizer.ConfigurationEngineInterface;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.CE.DomainModel;

namespace Desktop.CE.Infrastructure.Printing
{
    /// <summary>
    /// Holds no state beyond its injected services, so each call reads the project as it stands at
    /// that moment.
    /// </summary>
    public class ControlElectronicsDataSource : BaseDataSource, IControlElectronicsDataSource
    {
        private readonly IProject _project;
        private readonly IConfigurator _configurator;
        private readonly IControlUnitConfigFactory _controlUnitConfigFactory;

        public ControlElectronicsDataSource( IProject project, IConfigurator configurator, IFormatHelper formatHelper, ISizerStatusCalculationService statusCalculationService, ISizerLogging sizerLogging, IControlUnitConfigFactory controlUnitConfigFactory)
            : base(formatHelper, statusCalculationService, sizerLogging)
        {
            _project = project;
            _configurator = configurator;
            _controlUnitConfigFactory = controlUnitConfigFactory;
        }

        /// <summary>
        /// Null when the axis has no assigned control unit; otherwise whatever the unit returns for
        /// this axis id, which may itself be null.
        /// </summary>
        private AxisPropertyContainer GetAxisPropertyContainer( string axisId)
        {
            return GetControlUnit(axisId)?.GetAxisProperties(axisId);
        }

        /// <summary>
        /// An unknown axis id gives a null assigned id through the null-conditional, so it takes
        /// the same empty-id path and returns null.
        /// </summary>
        private IControlUnitAdapter GetControlUnit( string axisId)
        {
            string assignedControlUnitId = _project.GetAxis(axisId)?.GetAssignedControlUnitId();
            if (string.IsNullOrEmpty(assignedControlUnitId))
            {
                return null;
            }

            return _project.ControlElectronics.GetControlUnit(assignedControlUnitId);
        }

        /// <summary>
        /// The caller must pass a non-null unit, because cu.Id is read before any null check. The
        /// context is built from the group the unit belongs to (via ParentId), that group's
        /// assigned CPU and its CNC software.
        /// </summary>
        private IConfigurationStatus GetControlUnitConfigurationStatus( IReadonlyControlUnitAdapter cu)
        {
            IOrderNumbers orderNumbers = _controlUnitConfigFactory.GetOrderNumbers(cu.Id);
            IControlElectronicsGroup controlElectronicsGroup = _project.ControlElectronics.GetControlElectronics(cu.ParentId);
            string assignedCPUOrderNumber = controlElectronicsGroup.GetAssignedCPUOrderNumber();
            string selectedCnc = _project.ControlElectronics.GetCncSoftware(controlElectronicsGroup.GetAssignedCPUId());
            // Takes the first line module flagged as the first one on this unit; null when none is
            // flagged.
            LineModulePropertyContainer selectedLineModule = cu.GetLineModulePropertyContainers().FirstOrDefault(x => x.IsFirstLineModuleOnCu);
            IEnumerable<AxisPropertyContainer> axes = cu?.GetAxisPropertyContainers();
            IConfigContext context = _controlUnitConfigFactory.GetConfigContextParameters(cu?.GetSelectedControlUnitId(), assignedCPUOrderNumber, selectedCnc,
                selectedLineModule, axes);
            // CancellationToken.None means this configurator call cannot be cancelled from here;
            // the current culture is passed along with the order numbers and context.
            IConfigurationStatus status = _configurator.GetStatus(orderNumbers, context, this.FormatHelper.CurrentCulture, CancellationToken.None);
            return status;
        }

        /// <summary>
        /// Joins with " /&lt;br&gt;", unlike the " / " in GetControlUnitNameAndType; with no known
        /// interface a unit named "CU1" prints as "CU1 /&lt;br&gt;".
        /// </summary>
        public string GetControlUnitNameAndTypeForAxis( string axisId)
        {
            IControlUnitAdapter controlUnitAdapter = GetControlUnit(axisId);
            if (controlUnitAdapter == null)
            {
                return string.Empty;
            }

            IConfigurationStatus configurationStatus = GetControlUnitConfigurationStatus(controlUnitAdapter);
            return controlUnitAdapter.Name + " /<br>" + TranslateInterface(configurationStatus);
        }
        /// <summary>
        /// Empty for a null or empty id and for an id the project does not know; otherwise for
        /// example "CU1 / " followed by the translated interface text.
        /// </summary>
        public string GetControlUnitNameAndType(string cuId)
        {
            if (string.IsNullOrEmpty(cuId))
            {
                return string.Empty;
            }

            IControlUnitAdapter controlUnitAdapter = _project.ControlElectronics.GetControlUnit(cuId);
            if (controlUnitAdapter == null)
            {
                return string.Empty;
            }

            IConfigurationStatus configurationStatus = GetControlUnitConfigurationStatus(controlUnitAdapter);
            return controlUnitAdapter.Name + " / " + TranslateInterface(configurationStatus);
        }

        public string GetControllerName( string axisId)
        {
            MotionControlInfo motionControl = _project.GetMotionControlFromAxis(axisId);
            if (motionControl != null)
            {
                return motionControl.Name;
            }

            return string.Empty;
        }

        /// <summary>
        /// The selected control mode is turned into a UI text id by ControlModeEnumMapper and then
        /// translated through FormatHelper.
        /// </summary>
        public string GetClosedLoopControlTypeName( string axisId)
        {
            IAxis axis = _project.GetAxis(axisId);
            if (axis != null)
            {
                ControlMode selectedControlMode = axis.GetSelectedControlMode();
                string uiTextIdFromEnum = new ControlModeEnumMapper().GetUITextIdFromEnum(selectedControlMode);
                return this.FormatHelper.GetTranslatedText(uiTextIdFromEnum);
            }

            return string.Empty;
        }

        /// <summary>
        /// The dictionary value must be a boxed int, or the cast throws. 0 gives the
        /// "ID_CU_Type_PN" text, 1 gives "ID_CU_Type_DP", and any other number gives an empty
        /// string.
        /// </summary>
        private string TranslateInterface( IConfigurationStatus status)
        {
            IDictionary<string, object> dictionary = status?.ConfigurationConsequence?.PrimaryConsequenceDictionary;
            if (dictionary == null)
            {
                return string.Empty;
            }

            if (!dictionary.TryGetValue(ConfigContextList.FieldbusInterface, out object value))
            {
                return string.Empty;
            }

            return (int)value switch
            {
                0 => this.FormatHelper.GetTranslatedText("ID_CU_Type_PN"),
                1 => this.FormatHelper.GetTranslatedText("ID_CU_Type_DP"),
                _ => string.Empty,
            };
        }

        /// <summary>
        /// Needs both the axis and its control unit properties. A null FirstSampling prints as 0,
        /// and the number is formatted in the current culture, so 0.125 becomes "0,125" under a
        /// German culture.
        /// </summary>
        public string GetCycleClockValue( string axisId)
        {
            IAxis axis = _project.GetAxis(axisId);
            AxisPropertyContainer axisPropertyContainer = GetAxisPropertyContainer(axisId);
            if (axis != null && axisPropertyContainer != null)
            {
                return (axisPropertyContainer.Performance.FirstSampling ?? 0.0)
                    .ToString(this.FormatHelper.CurrentCulture);
            }

            return string.Empty;
        }

        /// <summary>
        /// Only the selected functions that belong to their highest safety category are named. The
        /// Select is deferred, so descriptions are produced when the caller enumerates.
        /// </summary>
        public IEnumerable<string> GetSelectedSafetyFunctionsName(string axisId)
        {
            IAxis axis = _project.GetAxis(axisId);
            if (axis != null)
            {
                SafetyFunctions safetyFunctions = axis.GetPortfolioSettings().GetSafetyFunctions();
                SafetyCategory highestSafetyCategory = safetyFunctions.GetHighestSafetyCategory();
                return safetyFunctions.GetFunctionsToCategory(highestSafetyCategory).Select((SafetyFunctions x) => x.GetDescription());
            }

            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Lists every function of the highest selected category, including ones not selected, in
        /// contrast to GetSelectedSafetyFunctionsName.
        /// </summary>
        public IEnumerable<string> GetAvailableSafetyFunctionsName(string axisId)
        {
            IAxis axis = _project.GetAxis(axisId);
            if (axis != null)
            {
                SafetyFunctions safetyFunctions = axis.GetPortfolioSettings().GetSafetyFunctions();
                return safetyFunctions.GetHighestSafetyCategory().GetAllFunctionsToCategory().Select((SafetyFunctions x) => x.GetDescription());
            }

            return Enumerable.Empty<string>();
        }
    }
}
