/*
 * Builds MotionProfileDataSourceHelper instances for one axis at a time. The constructor receives
 * every dependency once. Create passes the shared services, curve creator, format helper and
 * logger straight through, and asks the per-axis factories for motor data, mechanical system data,
 * two calculators and axis data for the given axis id. Each Create call builds a new helper and
 * new per-axis objects, so nothing from one axis carries over to the next.
 */
using Cyravex.Base.Ui.Controls;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.Commons.Printing.MotionProfileProxyClasses;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Load.ApplicationServices.MotionProfile.SS_CalculateMotionProfile;
using Shared.Load.ApplicationServices.MotionProfile.SS_CreateMotionProfileCurves;
using Shared.Load.ApplicationServices.MotionProfile.SS_GetLoadDataOnMotorOutputDetails;
using Shared.Load.ApplicationServices.MotionProfile.SS_GetLoadDataMeasurementPoints;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Load.UI.PrintingNewGen
{
    public class MotionProfileDataSourceHelperFactory : IMotionProfileDataSourceHelperFactory
    {
        private readonly IReadOnlyProject _project;
        /// <summary>
        /// This and the next three services, like the curve creator, format helper and logger, are
        /// handed unchanged to every helper, so helpers for all axes share the same instances.
        /// </summary>
        private readonly IServiceBase<CalculateMotionProfileInput, CalculateMotionProfileResult> _calculateMotionProfile;
        private readonly IServiceBase<CreateMotionProfileCurvesInput, CreateMotionProfileCurvesResult> _createMotionProfileCurves;
        private readonly ISS_GetLoadDataOnMotorOutputDetails _getLoadDataOnMotorOutputDetails;
        private readonly ISS_GetLoadDataMeasurementPoints _getLoadDataMeasurementPoints;
        /// <summary>
        /// From here on, every field except the curve creator and the last two is a factory that is
        /// never handed on itself; Create calls it with the axis id and passes on only its result.
        /// </summary>
        private readonly IMotorDataForMotionProfileFactory _motorDataForMotionProfilePrintFactory;
        private readonly IMechanicalSystemForMotionProfilePrintFactory _mechanicalSystemForMotionProfilePrintFactory;
        private readonly IMotionProfileCurveCreator _motionProfileCurveCreator;
        private readonly IMechanicalSystemCalculatorFactory _mechanicalSystemCalculatorFactory;
        private readonly IMotionProfileCalculatorFactory _motionProfileCalculatorFactory;
        private readonly IAxisDataForMotionProfilePrintFactory _axisDataForMotionProfilePrintFactory;
        private readonly IFormatHelper _formatHelper;
        private readonly ISizerLogging _sizerLogging;

        /// <summary>
        /// Only stores each argument and performs no checks, so a null dependency is not noticed
        /// here but only when Create or a created helper uses it.
        /// </summary>
        public MotionProfileDataSourceHelperFactory(IReadOnlyProject project,
            IServiceBase<CalculateMotionProfileInput, CalculateMotionProfileResult> calculateMotionProfile,
            IServiceBase<CreateMotionProfileCurvesInput, CreateMotionProfileCurvesResult> createMotionProfileCurves,
            ISS_GetLoadDataOnMotorOutputDetails getLoadDataOnMotorOutputDetails,
            ISS_GetLoadDataMeasurementPoints getLoadDataMeasurementPoints,
            IMotorDataForMotionProfileFactory motorDataForMotionProfilePrintFactory,
            IMechanicalSystemForMotionProfilePrintFactory mechanicalSystemForMotionProfilePrintFactory,
            IMotionProfileCurveCreator motionProfileCurveCreator,
            IMechanicalSystemCalculatorFactory mechanicalSystemCalculatorFactory,
            IMotionProfileCalculatorFactory motionProfileCalculatorFactory,
            IAxisDataForMotionProfilePrintFactory axisDataForMotionProfilePrintFactory,
            IFormatHelper formatHelper,
            ISizerLogging sizerLogging)
        {
            _project = project;
            _calculateMotionProfile = calculateMotionProfile;
            _createMotionProfileCurves = createMotionProfileCurves;
            _getLoadDataOnMotorOutputDetails = getLoadDataOnMotorOutputDetails;
            _getLoadDataMeasurementPoints = getLoadDataMeasurementPoints;
            _motorDataForMotionProfilePrintFactory = motorDataForMotionProfilePrintFactory;
            _mechanicalSystemForMotionProfilePrintFactory = mechanicalSystemForMotionProfilePrintFactory;
            _motionProfileCurveCreator = motionProfileCurveCreator;
            _mechanicalSystemCalculatorFactory = mechanicalSystemCalculatorFactory;
            _motionProfileCalculatorFactory = motionProfileCalculatorFactory;
            _axisDataForMotionProfilePrintFactory = axisDataForMotionProfilePrintFactory;
            _formatHelper = formatHelper;
            _sizerLogging = sizerLogging;
        }

        /// <summary>
        /// Argument expressions are evaluated left to right, so the per-axis factories run in this
        /// order: motor data, mechanical system for print, mechanical system calculator, motion
        /// profile calculator, axis data. An exception from any of them propagates before the
        /// helper is constructed, so no helper is returned. Nothing is cached: two calls with the
        /// same id build two independent helpers, each with its own per-axis objects.
        /// </summary>
        public IMotionProfileDataSourceHelper Create(string axisId)
        {
            return new MotionProfileDataSourceHelper(_calculateMotionProfile, _createMotionProfileCurves,
                _getLoadDataOnMotorOutputDetails, _getLoadDataMeasurementPoints,
                _motorDataForMotionProfilePrintFactory.CreateMotorData(axisId),
                _mechanicalSystemForMotionProfilePrintFactory.GetMechanicalSystemForMotionProfilePrint(axisId),
                _motionProfileCurveCreator,
                _mechanicalSystemCalculatorFactory.Create(axisId),
                _motionProfileCalculatorFactory.Create(axisId),
                _axisDataForMotionProfilePrintFactory.GetAxisDataForMotionProfilePrint(axisId),
                _formatHelper, 
                _sizerLogging);
        }
    }
}
