/*
 * Builds the chart images and table models of a printed motion profile report from the motor,
 * mechanical system and axis print data given to the helper. GetAllChart first builds one
 * MotionProfileCurveProperties object, which calls the curve and motor-output services
 * synchronously. It then picks chart keys from the axis load distribution settings and renders
 * each visible chart to bytes with a translated header. GetMotionProfileTableData requests
 * measurement point pages and turns each page into profile, additional-value, mechanics,
 * geared-output and motor-output tables, filled column by column through InsertRowValue.
 * FixHeaderText marks the chart or table that acts as mechanics input, and exceptions are logged,
 * giving a partial chart dictionary or null tables.
 */
using Desktop.Load.UI.PrintingNewGen;
using Desktop.Load.Infrastructure.MechanicalSystems;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.Commons.Printing.MotionProfileProxyClasses;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using System.Collections.Generic;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;
using Shared.Load.ApplicationServices.MotionProfile.SS_CalculateMotionProfile;
using Shared.Load.ApplicationServices.MotionProfile.SS_CreateMotionProfileCurves;
using Shared.Load.ApplicationServices.MotionProfile.SS_GetLoadDataMeasurementPoints;
using Shared.Load.ApplicationServices.MotionProfile.SS_GetLoadDataOnMotorOutputDetails;
using Shared.Load.ApplicationServices.MotionProfile.VS_ValidateMotionProfile;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.DomainServices.Interfaces.DomainClasses;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance.Compare;
using System;
using System.Linq;
using System.Windows;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel.MotionProfile;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Load.UI.PrintingNewGen
{
    /// <summary>
    /// Helper class for the <see cref="MotionProfilePrint"/> methods. Provides the charts and tables of the motion profile print.
    /// </summary>
    public class MotionProfileDataSourceHelper : IMotionProfileDataSourceHelper
    {
        /// <summary>
        /// Synchronous calculation service used only by GetCalculatedMotionProfile, which builds a
        /// new input around the shared motion profile calculator on every call.
        /// </summary>
        private readonly IServiceBase<CalculateMotionProfileInput, CalculateMotionProfileResult> _calculateMotionProfile;

        /// <summary>
        /// Service that returns the named curve data series. GetMotionProfileCurves calls it once
        /// per GetCurveProperties call, so building charts and then tables repeats the request.
        /// </summary>
        private readonly IServiceBase<CreateMotionProfileCurvesInput, CreateMotionProfileCurvesResult>
            _createMotionProfileCurves;

        /// <summary>
        /// Service that returns load data per segment at the motor output; its segments become
        /// MotorLoadData of the curve properties.
        /// </summary>
        private readonly ISS_GetLoadDataOnMotorOutputDetails _getLoadDataOnMotorOutputDetails;
        /// <summary>
        /// Service that returns the measurement point pages; GetMotionProfileTableData creates one
        /// MotionProfileTableData per returned page.
        /// </summary>
        private readonly ISS_GetLoadDataMeasurementPoints _getLoadDataMeasurementPoints;

        /// <summary>
        /// Logger used by every catch block in the class, always with the same message header.
        /// </summary>
        private readonly ISizerLogging _sizerLogging;
        /// <summary>
        /// Motor print data: it supplies the geared, adapter and selected flags to the curve
        /// properties and the motor inertia to the curve input (0 when it is null), and it is
        /// passed whole into the load-data service inputs.
        /// </summary>
        private readonly IMotorDataForMotionProfile _motorDataForMotionProfilePrint;
        /// <summary>
        /// Mechanical system print data shared by all service inputs; its Transmission and
        /// MechanicalSystemDefinition also drive the transmission list, the model type and the
        /// default units. Either of them may be null, and the code guards with null-conditional
        /// access where it reads them directly.
        /// </summary>
        private readonly MechanicalSystemForMotionProfilePrint _mechanicalSystemForMotionProfilePrint;
        /// <summary>
        /// Creates the chart visuals that the Get...Chart methods hand to the format helper for
        /// rendering into bytes.
        /// </summary>
        private readonly IMotionProfileCurveCreator _motionProfileCurveCreator;
        /// <summary>
        /// This calculator and the next are not called here; they are only forwarded into the
        /// service inputs.
        /// </summary>
        private readonly IMechanicalSystemCalculator _mechanicalSystemCalculator;
        private readonly IMotionProfileCalculator _motionProfileCalculator;
        /// <summary>
        /// Axis print data. Its IsLoadDistributionActive flag feeds the curve properties, the table
        /// filters and the measurement-point input, while GetAllChart picks its chart keys from the
        /// axis argument through IsLoadDistributionActive(IReadOnlyAxis).
        /// </summary>
        private readonly IAxisDataForMotionProfilePrint _axisDataForMotionProfilePrint;
        /// <summary>
        /// Used for every translated text, unit text, formatted value and rendered image in this
        /// class.
        /// </summary>
        private readonly IFormatHelper _formatHelper;

        /// <summary>
        /// Size copied into every MotionProfileCurveProperties, so all rendered charts share the
        /// same width and height.
        /// </summary>
        private const int CurveWidth = 1050;
        private const int CurveHeight = 236;
        /// <summary>
        /// Message header passed with the exception to every Error log call.
        /// </summary>
        private const string _logMessageErrorHeader = "Exception occurred in printing";

        /// <summary>
        /// Constructor of the class <see cref="MotionProfileDataSourceHelper"/> class.
        /// </summary>
        /// <param name="calculateMotionProfile">Calculate motion profile.</param>
        /// <param name="createMotionProfileCurves">Create motion profile curves.</param>
        /// <param name="getLoadDataOnMotorOutputDetails">Get the motor output details.</param>
        /// <param name="getLoadDataMeasurementPoints">Get the measurement points.</param>
        /// <param name="motorDataForMotionProfilePrint">The motor data for print.</param>
        /// <param name="mechanicalSystemForMotionProfilePrint">The mechanical system for print.</param>
        /// <param name="motionProfileCurveCreator">The motion profile curve creator.</param>
        /// <param name="mechanicalSystemCalculator">The mechanical calculator.</param>
        /// <param name="motionProfileCalculator">The motion profile calculator.</param>
        /// <param name="axisDataForMotionProfilePrint">The axis for print.</param>
        /// <param name="formatHelper">Helper interface for translating texts.</param>
        /// <param name="sizerLogging">The logger.</param>
        public MotionProfileDataSourceHelper(
            IServiceBase<CalculateMotionProfileInput, CalculateMotionProfileResult> calculateMotionProfile,
            IServiceBase<CreateMotionProfileCurvesInput, CreateMotionProfileCurvesResult> createMotionProfileCurves,
            ISS_GetLoadDataOnMotorOutputDetails getLoadDataOnMotorOutputDetails,
            ISS_GetLoadDataMeasurementPoints getLoadDataMeasurementPoints,
            IMotorDataForMotionProfile motorDataForMotionProfilePrint,
            MechanicalSystemForMotionProfilePrint mechanicalSystemForMotionProfilePrint,
            IMotionProfileCurveCreator motionProfileCurveCreator,
            IMechanicalSystemCalculator mechanicalSystemCalculator,
            IMotionProfileCalculator motionProfileCalculator,
            IAxisDataForMotionProfilePrint axisDataForMotionProfilePrint,
            IFormatHelper formatHelper,
            ISizerLogging sizerLogging)
        {
            // Dependencies are stored without null checks; a null one fails only when it is first
            // used, which inside the public methods is mostly within a try block and is logged
            // there, except in GetCalculatedMotionProfile, which has no try block.
            _calculateMotionProfile = calculateMotionProfile;
            _createMotionProfileCurves = createMotionProfileCurves;
            _getLoadDataOnMotorOutputDetails = getLoadDataOnMotorOutputDetails;
            _getLoadDataMeasurementPoints = getLoadDataMeasurementPoints;
            _motorDataForMotionProfilePrint = motorDataForMotionProfilePrint;
            _mechanicalSystemForMotionProfilePrint = mechanicalSystemForMotionProfilePrint;
            _motionProfileCurveCreator = motionProfileCurveCreator;
            _mechanicalSystemCalculator = mechanicalSystemCalculator;
            _motionProfileCalculator = motionProfileCalculator;
            _axisDataForMotionProfilePrint = axisDataForMotionProfilePrint;
            _formatHelper = formatHelper;
            _sizerLogging = sizerLogging;
        }

        /// <summary>
        /// Sets the  curve properties.
        /// </summary>
        /// <param name="motionProfile">Input interface for the motion profile.</param>
        /// <returns>
        /// Creates the curve properties for the motion profile, motor and gearbox charts.
        /// </returns>
        private MotionProfileCurveProperties GetCurveProperties(
            IReadOnlyMotionProfile motionProfile)
        {
            // Builds the shared input for all chart renderers. The flags come from the print data
            // objects rather than from the profile, a missing mechanical system definition maps to
            // ModelType.Undefined, and the two collections each cost one synchronous service
            // request. With a null profile both collections come back empty rather than null.
            return new MotionProfileCurveProperties
            {
                Width = CurveWidth,
                Height = CurveHeight,
                IsGearedMotor = _motorDataForMotionProfilePrint.IsGearedMotor,
                ModelType = _mechanicalSystemForMotionProfilePrint.MechanicalSystemDefinition?.ModelType
                    ?? ModelType.Undefined,
                IsMotorSelected = _motorDataForMotionProfilePrint.IsMotorSelected,
                IsAdapterGearMotor = _motorDataForMotionProfilePrint.IsAdapterGearMotor,
                IsLoadDistributionActive = _axisDataForMotionProfilePrint.IsLoadDistributionActive,
                MotionProfileCurves = GetMotionProfileCurves(motionProfile),
                MotorLoadData = GetMotorLoadData(motionProfile)
            };
        }

        /// <summary>
        /// Gets the motion profile curves.
        /// </summary>
        /// <param name="motionProfile">Input model for motion profiles</param>
        /// <returns>The data characterizing the motion profile</returns>
        private Dictionary<string, ICollection<CurvePoint2D>> GetMotionProfileCurves(
            IReadOnlyMotionProfile motionProfile)
        {
            // The input is null only when the profile is null; otherwise the curves are computed
            // from the print's mechanical system, calculators and motor inertia, and the profile
            // is only tested for null.
            CreateMotionProfileCurvesInput input = GetInputData(motionProfile);

            // An empty dictionary stands in for a null profile, so chart creators can enumerate
            // the series without a null check.
            return input == null
                ? new Dictionary<string, ICollection<CurvePoint2D>>()
                : _createMotionProfileCurves.RequestSync(input).CurveDataSeriesCollection;
        }

        /// <summary>
        /// Gets the motor load data.
        /// </summary>
        /// <param name="motionProfile">The motion profile input model.</param>
        /// <returns>The segment data of the motor output.</returns>
        private List<SegmentLoadDataOnMotorOutput> GetMotorLoadData(IReadOnlyMotionProfile motionProfile)
        {
            // Same pattern as the curves: a null profile yields an empty segment list instead of a
            // service request.
            GetLoadDataOnMotorOutputDetailsInput input = CreateGetLoadDataOnMotorOutputDetailsInputData(motionProfile);
            // The service result is used as returned; only its segment list is kept.
            return input == null
                ? new List<SegmentLoadDataOnMotorOutput>()
                : _getLoadDataOnMotorOutputDetails.RequestSync(input).LoadDataOnMotorOutputSegments;
        }

        /// <summary>
        /// Gets the input data.
        /// </summary>
        /// <param name="motionProfile">Input interface for the motion profile.</param>
        /// <returns>The input model to get the curve of the motion profile.</returns>
        private CreateMotionProfileCurvesInput GetInputData(IReadOnlyMotionProfile motionProfile)
        {
            if (motionProfile == null)
            {
                return null;
            }

            // The motor inertia falls back to 0 when the motor data has none, for example when no
            // motor has been selected.
            return new CreateMotionProfileCurvesInput(
                _mechanicalSystemCalculator,
                _motionProfileCalculator,
                _mechanicalSystemForMotionProfilePrint.Transmission,
                _mechanicalSystemForMotionProfilePrint.MechanicalSystemDefinition,
                _motorDataForMotionProfilePrint.MotorInertia ?? 0d,
                null, true);
        }

        /// <summary>
        /// Creates the input data to get the motion profile data for the motor output.
        /// </summary>
        /// <param name="motionProfile">The motionProfile profile.</param>
        /// <returns>The input model to get the motor output loads.</returns>
        private GetLoadDataOnMotorOutputDetailsInput CreateGetLoadDataOnMotorOutputDetailsInputData(
            IReadOnlyMotionProfile motionProfile)
        {
            if (motionProfile == null)
            {
                return null;
            }

            // The boolean result of the Try call is not checked; when no valid result is
            // available, lastValidResult is expected to be null and the null-conditional access
            // below passes a null load cycle to the service.
            motionProfile.TryGetLastValidResult(out ValidateMotionProfileResult lastValidResult);

            // Unlike the curve input, this input carries the load cycle from the last valid
            // validation result and the whole motor data object.
            return new GetLoadDataOnMotorOutputDetailsInput(
                _mechanicalSystemCalculator,
                lastValidResult?.LoadCycle,
                _mechanicalSystemForMotionProfilePrint.Transmission,
                _mechanicalSystemForMotionProfilePrint.MechanicalSystemDefinition,
                _motorDataForMotionProfilePrint);
        }

        /// <summary>
        /// Creates the input data to get the all load data charts for printing.
        /// </summary>
        /// <param name="motionProfile">The motionProfile profile.</param>
        /// <returns>The input model to get the load measurement points.</returns>
        private GetLoadDataMeasurementPointsInput CreateGetLoadDataMeasurementPointsInput(
            IReadOnlyMotionProfile motionProfile)
        {
            if (motionProfile == null)
            {
                return null;
            }

            // As in the motor output input, the Try result is ignored and a missing validation
            // result turns into null load cycle and null profile values below.
            motionProfile.TryGetLastValidResult(out ValidateMotionProfileResult lastValidResult);

            // The load distribution flag comes from the axis print data, not from the axis object
            // that GetAllChart examines.
            return new GetLoadDataMeasurementPointsInput(
                _mechanicalSystemCalculator,
                lastValidResult?.LoadCycle,
                _mechanicalSystemForMotionProfilePrint.Transmission,
                _mechanicalSystemForMotionProfilePrint.MechanicalSystemDefinition,
                _motorDataForMotionProfilePrint,
                lastValidResult?.Profile,
                _axisDataForMotionProfilePrint.IsLoadDistributionActive);
        }

        /// <summary>
        /// Checks if the axis has load distribution enabled.
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <returns><code>true</code> if distribution is active, else <code>false</code>.</returns>
        private bool IsLoadDistributionActive(IReadOnlyAxis axis)
        {
            // Called without a null check, so a null axis throws here; in GetAllChart that
            // exception is caught, logged, and only the MotionProfile entry already added is
            // returned.
            IReadOnlyLoadDistributionSettings distributionSettings = axis.GetLoadDistributionSettings();

            // Distribution counts as active for a gantry, a main/sub setup or more than one motor.
            // Example: a single motor that is neither gantry nor main/sub gives false, and the
            // same settings with two motors give true.
            return distributionSettings.IsGantry()
                   || distributionSettings.IsMainSub()
                   || distributionSettings.GetNumberOfMotors() > 1;
        }

        /// <summary>
        /// Gets the all charts.
        /// </summary>
        /// <param name="motionProfile">The motion profile.</param>
        /// <param name="axis">The axis.</param>
        /// <returns>A dictionary containing the header and chart value in form of a bytearray.</returns>
        public Dictionary<string, (string, byte[])> GetAllChart(
            IReadOnlyMotionProfile motionProfile,
            IReadOnlyAxis axis)
        {
            // Entries are added one by one, so an exception part way through still returns the
            // charts already collected.
            var imageDictionary = new Dictionary<string, (string, byte[])>();
            try
            {
                // Curve properties are built once and reused for every chart below; this triggers
                // both synchronous service requests before any chart is drawn.
                MotionProfileCurveProperties localizedCurveProperties = GetCurveProperties(motionProfile);
                // Transmission elements of type None are already filtered out, so Any() below
                // means at least one real transmission exists.
                List<(string Name, TransmissionTypes GearType)> transmissionDetails
                    = GetTransmissionData(axis);

                // The motion profile chart is always requested first; its byte array is empty when
                // the chart is not visible, but the key is still added.
                imageDictionary.Add(
                    "MotionProfile",
                    GetChartData(transmissionDetails, localizedCurveProperties, "MotionProfile"));

                // Without load distribution all five keys are added: MotionProfile,
                // LoadTransmission1, LoadTransmission2, GearedMotorOutput and MotorOutput.
                // Visibility checks inside the chart getters decide which of them get image bytes.
                if (!IsLoadDistributionActive(axis))
                {
                    imageDictionary.Add(
                        "LoadTransmission1",
                        GetChartData(transmissionDetails, localizedCurveProperties, "LoadTransmission1"));
                    imageDictionary.Add(
                        "LoadTransmission2",
                        GetChartData(transmissionDetails, localizedCurveProperties, "LoadTransmission2"));
                    imageDictionary.Add(
                        "GearedMotorOutput",
                        GetChartData(transmissionDetails, localizedCurveProperties, "GearedMotorOutput"));
                }
                else if (localizedCurveProperties.IsGearedMotor && !transmissionDetails.Any())
                {
                    // With load distribution, a geared motor without external transmissions gets
                    // only the geared motor output chart next to the motion profile.
                    imageDictionary.Add(
                        "GearedMotorOutput",
                        GetChartData(transmissionDetails, localizedCurveProperties, "GearedMotorOutput"));
                }
                else if (transmissionDetails.Any())
                {
                    // With load distribution and at least one transmission, only the first
                    // transmission chart is added, whether or not the motor is geared.
                    imageDictionary.Add(
                        "LoadTransmission1",
                        GetChartData(transmissionDetails, localizedCurveProperties, "LoadTransmission1"));
                }

                // The && binds tighter than ||, so MotorOutput is added either without load
                // distribution, or with it when the motor is not geared and there is no
                // transmission. Example: distribution active, non-geared motor, no transmission
                // gives the keys MotionProfile and MotorOutput; distribution active with one
                // transmission gives MotionProfile and LoadTransmission1 only.
                if (!IsLoadDistributionActive(axis) || !localizedCurveProperties.IsGearedMotor
                                                    && !transmissionDetails.Any())
                {
                    imageDictionary.Add(
                        "MotorOutput",
                        GetChartData(transmissionDetails, localizedCurveProperties, "MotorOutput"));
                }
            }
            catch (Exception ex)
            {
                // Any failure in property building, transmission lookup or rendering is logged and
                // swallowed; the caller cannot tell a failed run from one with fewer charts.
                _sizerLogging.GetLogger(nameof(MotionProfileDataSourceHelper)).Error(ex, _logMessageErrorHeader);
            }

            // Values are (header, bytes) pairs; a pair with an empty byte array means that chart
            // was not visible.
            return imageDictionary;
        }

        /// <summary>
        /// Gets the chart data, with the selected curves.
        /// </summary>
        /// <param name="transmissionDetails">The transmission details.</param>
        /// <param name="curveProperties">The curve properties.</param>
        /// <param name="curveType">Type of the curve.</param>
        /// <returns>The bytearray of the chart to visualize, with its header text</returns>
        private (string, byte[]) GetChartData(
            List<(string Name, TransmissionTypes GearType)> transmissionDetails,
            MotionProfileCurveProperties curveProperties,
            string curveType)
        {
            // An unknown curveType leaves both defaults in place, so the result is an empty header
            // with an empty image.
            byte[] curveBytes = new byte[0];

            string headerText = string.Empty;

            switch (curveType)
            {
                case "MotionProfile":
                    headerText = _formatHelper.GetTranslatedText("ID_Print_MotionProfileLoad_CurveHeader");
                    curveBytes = GetMotionProfileChart(curveProperties);
                    break;

                // The first transmission is the first non-None element from GetTransmissionData,
                // in transmission element order.
                case "LoadTransmission1":
                    var loadTransmission = transmissionDetails.FirstOrDefault();
                    string loadTransmissionId = "ID_ExternalTransmissonsOutput";
                    // With a geared motor and more than one transmission, the generic external
                    // transmissions text is used; otherwise the header names the first
                    // transmission. Example: geared motor with two transmissions gives the default
                    // text, non-geared motor with two transmissions gives the named header.
                    bool hasTransmissionType = curveProperties.IsGearedMotor ? transmissionDetails.Count > 1 : false;

                    headerText = GetTransmissionHeaderText(loadTransmission, loadTransmissionId, hasTransmissionType);
                    curveBytes = GetFirstTransmissionChart(curveProperties);
                    break;

                case "LoadTransmission2":
                    (string Name, TransmissionTypes GearType)? lastTransmissionDetail
                        = transmissionDetails.LastOrDefault();

                    // The second chart is headed by the last transmission, so with exactly one
                    // transmission it names the same element as LoadTransmission1. No default text
                    // id is given, so without a label the header would be empty.
                    headerText = GetTransmissionHeaderText(lastTransmissionDetail, useDefault: false);
                    curveBytes = GetSecondTransmissionChart(curveProperties);
                    break;

                // Motor output and geared motor output use fixed translated headers, independent
                // of the transmission list.
                case "MotorOutput":
                    headerText = _formatHelper.GetTranslatedText("ID_Print_MotionProfileMotorOutput_CurveHeader");
                    curveBytes = GetMotorShaftChart(curveProperties);
                    break;

                case "GearedMotorOutput":
                    headerText = _formatHelper.GetTranslatedText("ID_GearedMotorOutput");
                    curveBytes = GetGearedMotorChart(curveProperties);
                    break;
            }

            // The input marker is applied only to charts that were actually rendered, so hidden
            // charts keep the plain header text.
            if (curveBytes.Length > 0)
            {
                headerText = FixHeaderText(curveType, headerText, curveProperties, transmissionDetails.Any());
            }
            return
            (
                headerText,
                curveBytes
            );
        }

        /// <summary>
        /// Gets the motor shaft chart as byte array.
        /// </summary>
        /// <param name="curveProperties">The curve properties.</param>
        /// <returns>The motor chart as bytearray.</returns>
        private byte[] GetMotorShaftChart(MotionProfileCurveProperties curveProperties)
        {
            // A hidden motor output chart yields an empty array without rendering. Otherwise the
            // render runs through Dispatcher.CurrentDispatcher, the dispatcher of the calling
            // thread, created if that thread had none; Invoke from that same thread runs the
            // delegate at once, so rendering is synchronous on the caller's thread.
            return !curveProperties.IsMotorOutputVisible() ? Array.Empty<byte>() :
                System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(
                    () => _formatHelper.RenderToByteArray(
                        () => _motionProfileCurveCreator.CreateMotorShaftChart(curveProperties),
                        96d));
        }

        /// <summary>
        /// Gets the motion profile chart as byte array
        /// </summary>
        /// <param name="curveProperties">The curve properties.</param>
        /// <returns>The motion profile chart as bytearray.</returns>
        private byte[] GetMotionProfileChart(MotionProfileCurveProperties curveProperties)
        {
            // Same render pattern as the motor shaft chart, gated by the motion profile visibility
            // of the curve properties.
            return !curveProperties.IsMotionProfileVisible() ? Array.Empty<byte>() :
                System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(
                    () => _formatHelper.RenderToByteArray(
                        () => _motionProfileCurveCreator.CreateMotionProfileChart(curveProperties),
                        96d));
        }

        /// <summary>
        /// Gets the first transmission chart as byte array.
        /// </summary>
        /// <param name="curveProperties">The curve properties.</param>
        /// <returns>The first transmission chart as bytearray.</returns>
        private byte[] GetFirstTransmissionChart(MotionProfileCurveProperties curveProperties)
        {
            // Gated by first transmission visibility; the chart creator receives the full curve
            // properties and picks the first transmission data itself.
            return !curveProperties.IsFirstTransmissionVisible() ? Array.Empty<byte>() :
                System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(
                    () => _formatHelper.RenderToByteArray(
                        () => _motionProfileCurveCreator.CreateFirstTransmissionChart(curveProperties),
                        96d));
        }

        /// <summary>
        /// Gets the second transmission chart as byte array.
        /// </summary>
        /// <param name="curveProperties">The curve properties.</param>
        /// <returns>The second transmission chart as bytearray.</returns>
        private byte[] GetSecondTransmissionChart(MotionProfileCurveProperties curveProperties)
        {
            // Gated by second transmission visibility; the same curve properties object serves
            // both transmission charts.
            return !curveProperties.IsSecondTransmissionVisible() ? Array.Empty<byte>() :
                System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(
                    () => _formatHelper.RenderToByteArray(
                        () => _motionProfileCurveCreator.CreateSecondTransmissionChart(curveProperties),
                        96d));
        }

        /// <summary>
        /// Gets the geared motor chart as byte array.
        /// </summary>
        /// <param name="curveProperties">The curve properties.</param>
        /// <returns>The geared motor chart as bytearray.</returns>
        private byte[] GetGearedMotorChart(MotionProfileCurveProperties curveProperties)
        {
            // The geared motor chart needs all three conditions: a selected motor, a visible motor
            // output and a visible motor gear output. If any one is false, an empty array is
            // returned and FixHeaderText is skipped for this chart.
            return !curveProperties.IsMotorSelected
                || !curveProperties.IsMotorOutputVisible()
                || !curveProperties.IsMotorGearOutputVisible() ? Array.Empty<byte>() :
                System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(
                    () => _formatHelper.RenderToByteArray(
                        () => _motionProfileCurveCreator.CreateGearedMotorChart(curveProperties),
                        96d));
        }

        /// <summary>
        /// Performs the calculation.
        /// </summary>
        /// <returns>
        /// Results of the calculation.
        /// </returns>
        public CalculateMotionProfileResult GetCalculatedMotionProfile()
        {
            // Independent of the print tables and charts: it runs the calculation service once
            // with a fresh input over the shared calculator and returns its result unchanged.
            var input = new CalculateMotionProfileInput(_motionProfileCalculator);

            return _calculateMotionProfile.RequestSync(input);
        }

        /// <summary>
        /// Gets the load data measurement points.
        /// </summary>
        /// <param name="motionProfile">The motion profile.</param>
        /// <returns>The measurement points for the motion profile data.</returns>
        private GetLoadDataMeasurementPointsResult GetLoadDataMeasurementPoints(IReadOnlyMotionProfile motionProfile)
        {
            // The input is null only for a null profile, in which case no service request is made.
            GetLoadDataMeasurementPointsInput input = CreateGetLoadDataMeasurementPointsInput(motionProfile);

            // A null result tells GetMotionProfileTableData to return no tables at all.
            GetLoadDataMeasurementPointsResult resultMeasurementPoint = null;
            if (input != null)
            {
                resultMeasurementPoint = _getLoadDataMeasurementPoints.RequestSync(input);
            }

            return resultMeasurementPoint;
        }

        /// <summary>
        /// Gets the transmission data if transmissions are defined.
        /// </summary>
        /// <param name="axis">The Axis Input Interface.</param>
        /// <returns>List of Tupple of Transmissionname and type.</returns>
        private List<(string Name, TransmissionTypes GearType)> GetTransmissionData(IReadOnlyAxis axis)
        {
            // The result list is never null; callers rely on Count and Any() directly.
            var result = new List<(string Name, TransmissionTypes GearType)>();

            // The axis is only tested for null; the transmission elements come from the shared
            // mechanical system print data.
            if (axis == null)
            {
                return result;
            }

            // A missing transmission or element list gives null here rather than an exception.
            // Elements of type None are dropped and the rest keep their order, so [G1 SimpleGear,
            // X None, G2 SimpleGear] becomes [(G1, SimpleGear), (G2, SimpleGear)].
            List<ITransmissionElement> gearTypeList
                = _mechanicalSystemForMotionProfilePrint.Transmission?.Elements
                    ?.Where(g => !g.GearType.Equals(TransmissionTypes.None)).ToList();

            if (gearTypeList != null && gearTypeList.Any())
            {
                // Only the name and gear type of each element are kept, as tuples, which later
                // become the transmission labels of headers.
                result.AddRange(gearTypeList.Select(g => (g.Name, g.GearType)).ToList());
            }

            return result;
        }

        /// <summary>
        /// Gets the motion profile data as a table.
        /// </summary>
        /// <param name="motionProfile">The motion profile.</param>
        /// <param name="axis">The axis.</param>
        /// <returns>Multi-MotionProfile data table.</returns>
        public List<MotionProfileTableData> GetMotionProfileTableData(
            IReadOnlyMotionProfile motionProfile,
            IReadOnlyAxis axis)
        {
            // The measurement points are requested before the null checks, so a null profile skips
            // the service request inside GetLoadDataMeasurementPoints, while a null axis still
            // incurs it.
            GetLoadDataMeasurementPointsResult loadDataMeasurementPointsResult =
                GetLoadDataMeasurementPoints(motionProfile);

            // Without profile, axis or pages the whole table list is null, not empty.
            if (motionProfile == null
                || axis == null
                || loadDataMeasurementPointsResult?.MeasurementPointPages == null)
            {
                return null;
            }

            try
            {
                List<MotionProfileTableData> motionProfileTableData = new();

                // The Try result is ignored; if no units are restored, GetMotionProfileData
                // returns null for its table, and GetAdditionalData returns null as soon as it
                // builds a row from the missing units.
                motionProfile.TryRestoreUnitsForMotionProfile(out MotionProfileTableUnits profileUnits);
                // The same transmission list is used for every page: entry 0 labels the mechanics
                // table and entry 1 the geared table.
                List<(string Name, TransmissionTypes GearType)> transmissionDetails = GetTransmissionData(axis);
                bool hasTransmission = transmissionDetails.Any();
                // Default units depend only on whether the model is rotary and are shared by all
                // pages.
                DefaultUnits4Mechanics defaultUnits4Mechanics = GetDefaultUnitsForMechanics();
                // This builds the curve properties again, repeating both synchronous service
                // requests; only its flags are used for the tables and headers.
                MotionProfileCurveProperties localizedCurveProperties = GetCurveProperties(motionProfile);

                // Each page produces one MotionProfileTableData, in service order.
                foreach (MeasurementPointPage measurementPointPage in loadDataMeasurementPointsResult
                    .MeasurementPointPages)
                {
                    // Per page, the presence of geared motor outputs is passed to
                    // GetMechanicsLoadData as isMerged, which switches the mechanics header to the
                    // generic external transmissions text.
                    bool isGearedMotor = measurementPointPage.GearedMotorOutputs.Any();
                    MotionProfileTableData motionProfileData = new()
                    {
                        MotionProfileData = GetMotionProfileData(
                            measurementPointPage.MotionProfileSections,
                            profileUnits,
                            defaultUnits4Mechanics),

                        AdditionalData = GetAdditionalData(
                            measurementPointPage.MotionProfileSections,
                            profileUnits),

                        MechanicsLoadData = GetMechanicsLoadData(
                            measurementPointPage.MechanicsInputs,
                            !hasTransmission ? null : transmissionDetails[0],
                            isGearedMotor,
                            localizedCurveProperties.IsMotorSelected,
                            localizedCurveProperties.IsGearedMotor,
                            localizedCurveProperties.IsLoadDistributionActive),

                        GearedLoadData = GetGearedLoadData(
                            measurementPointPage.GearboxOutputs,
                            measurementPointPage.GearedMotorOutputs,
                            transmissionDetails.Count <= 1 ? null : transmissionDetails[1],
                            localizedCurveProperties.IsMotorSelected,
                            hasTransmission,
                            localizedCurveProperties.IsLoadDistributionActive),
                        MotorLoadData = GetMotorLoadData(
                            measurementPointPage.MotorOutputs,
                            localizedCurveProperties.IsMotorSelected,
                            localizedCurveProperties.IsGearedMotor,
                            localizedCurveProperties.IsLoadDistributionActive)
                    };

                    // The mechanics table is marked as LoadTransmission1 when a transmission
                    // exists, and otherwise follows the MotorOutput rule. Example: non-geared
                    // motor with no transmission gets the input marker; a geared motor with no
                    // transmission never reaches this point because its mechanics table is null.
                    if (motionProfileData.MechanicsLoadData != null)
                    {
                        motionProfileData.MechanicsLoadData.HeaderText = hasTransmission
                        ? FixHeaderText(
                            "LoadTransmission1",
                            motionProfileData.MechanicsLoadData.HeaderText,
                            localizedCurveProperties,
                            hasTransmission)
                        : FixHeaderText(
                            "MotorOutput",
                            motionProfileData.MechanicsLoadData.HeaderText,
                            localizedCurveProperties,
                            hasTransmission);
                    }

                    // The geared table is marked as input only for a geared motor without any
                    // transmission.
                    if (motionProfileData.GearedLoadData != null)
                    {
                        motionProfileData.GearedLoadData.HeaderText = FixHeaderText(
                            "GearedMotorOutput",
                            motionProfileData.GearedLoadData.HeaderText,
                            localizedCurveProperties,
                            hasTransmission);
                    }

                    // The motor table uses the MotorOutput rule, so it is marked only for a
                    // non-geared motor without transmission; in that case the mechanics table
                    // above gets the marker as well.
                    if (motionProfileData.MotorLoadData != null)
                    {
                        motionProfileData.MotorLoadData.HeaderText = FixHeaderText(
                            "MotorOutput",
                            motionProfileData.MotorLoadData.HeaderText,
                            localizedCurveProperties,
                            hasTransmission);
                    }

                    // A page is added even when all of its tables are null.
                    motionProfileTableData.Add(motionProfileData);
                }

                return motionProfileTableData;
            }
            catch (Exception ex)
            {
                _sizerLogging.GetLogger(nameof(MotionProfileDataSourceHelper)).Error(ex, _logMessageErrorHeader);
                return null;
            }
        }

        /// <summary>
        /// Gets the motion profile data.
        /// </summary>
        /// <param name="list">list with the motion sequences.</param>
        /// <param name="profileUnits">The profile units.</param>
        /// <param name="defaultUnits4Mechanics">Set of distance, velocity, acceleration and jerk units.</param>
        /// <returns>
        /// Table with excel style cells, rows and columns.
        /// </returns>
        internal PrintableTableSubHeader<ProfileRow> GetMotionProfileData(
            IList<MotionProfileSection> list,
            MotionProfileTableUnits profileUnits,
            DefaultUnits4Mechanics defaultUnits4Mechanics)
        {
            // Missing sections or units give no table; the table list of the page still contains
            // the page entry.
            if (list == null || profileUnits == null)
            {
                return null;
            }

            try
            {
                // An empty section list also gives no table, so the jerk check below never runs on
                // an empty list.
                if (list.Count == 0)
                {
                    return null;
                }

                // Decided up front from all sections, using the Significance comparer, so the jerk
                // row can be removed after all columns are filled.
                bool hasJerk = list.Any(s => Siemens.Sizer.Significance.Compare.Double.IsGreater(s.Jerk, 0.0));
                // The Id values of these rows are the keys InsertRowValue looks up below; renaming
                // one side without the other silently drops that row's values.
                var result = new PrintableTableSubHeader<ProfileRow>
                {
                    HeaderText = _formatHelper.GetTranslatedText(
                        "ID_MotionProfile_Print_MotionProfileHeader"),
                    Rows = new List<ProfileRow>
                    {
                        new ()
                        {
                            Id = "Type",
                            Description = _formatHelper.GetTranslatedText("ID_MotionProfile_Print_Direction")
                        },
                        new ()
                        {
                            Id = "Distance",
                            Description = _formatHelper.GetTranslatedText("ID_MotionProfile_Distance"),
                            Unit = _formatHelper.GetTranslatedText(
                                _formatHelper.GetUnitText(profileUnits.DistanceUnit)),
                            Symbol = _formatHelper.GetTranslatedText(defaultUnits4Mechanics.DistanceUnitTextId)
                        },
                        new ()
                        {
                            Id = "Position",
                            Description = _formatHelper.GetTranslatedText("ID_MotionProfile_Position"),
                            Unit = _formatHelper.GetTranslatedText(
                                _formatHelper.GetUnitText(profileUnits.PositionUnit)),
                            Symbol = _formatHelper.GetTranslatedText(
                                defaultUnits4Mechanics.PositionUnitTextId) + "<sub>pos</sub>"
                        },
                        new ()
                        {
                            Id = "MaxVelocity",
                            Description = _formatHelper.GetTranslatedText(
                                "ID_MotionProfile_MaxVelocity"),
                            Unit = _formatHelper.GetTranslatedText(
                                _formatHelper.GetUnitText(profileUnits.MaxVelocityUnit)),
                            Symbol = _formatHelper.GetTranslatedText(
                                defaultUnits4Mechanics.VelocityUnitTextId)
                        },
                        new ()
                        {
                            Id = "Acceleration",
                            Description = _formatHelper.GetTranslatedText(
                                "ID_MotionProfile_Acceleration"),
                            Unit = _formatHelper.GetTranslatedText(
                                _formatHelper.GetUnitText(profileUnits.AccelerationUnit)),
                            Symbol = _formatHelper.GetTranslatedText(
                                defaultUnits4Mechanics.AccelerationUnitTextId)
                        },
                        new ()
                        {
                            Id = "Jerk",
                            Description = _formatHelper.GetTranslatedText("ID_MotionProfile_Jerk"),
                            Unit = _formatHelper.GetTranslatedText(
                                _formatHelper.GetUnitText(profileUnits.JerkUnit)),
                            Symbol = _formatHelper.GetTranslatedText(defaultUnits4Mechanics.JerkUnitTextId)
                        },
                        new ()
                        {
                            Id = "Duration",
                            Description = _formatHelper.GetTranslatedText(
                                "ID_LoadCycle_Curve_Axis_Duration"),
                            Unit = _formatHelper.GetTranslatedText(
                                _formatHelper.GetUnitText(profileUnits.DurationUnit)),
                            Symbol = _formatHelper.GetTranslatedText("ID_Time_t")
                        },
                        new ()
                        {
                            Id = "CumulativeTime",
                            Description = _formatHelper.GetTranslatedText(
                                "ID_MotionProfile_CumulatedTime"),
                            Unit = _formatHelper.GetTranslatedText(
                                _formatHelper.GetUnitText(profileUnits.CumulatedTimeUnit)),
                            Symbol = "t<sub>cum</sub>"
                        }
                    }
                };

                // Each section becomes one column keyed "SequenceId_SectionId" and shown as
                // "SequenceId / SectionId"; for sequence 2, section 3 the key is "2_3" and the
                // text "2 / 3".
                foreach (MotionProfileSection section in list)
                {
                    result.Headers.Add(
                        $"{section.SequenceId}_{section.SectionId}",
                        $"{section.SequenceId} / {section.SectionId}");
                    // One sub-header is added per sequence, at its first section. The SequenceCount
                    // gives the number of columns the sub-header spans, for example 3 sections of
                    // sequence 2 give a count of 3.
                    if (list.First(x => x.SequenceId == section.SequenceId).SectionId.Equals(section.SectionId))
                    {
                        result.SubHeaders.Add(new SubHeaderData
                        {
                            SectionId = section.SectionId,
                            HeaderText = section.SequenceName,
                            SequenceCount = list.Count(x => x.SequenceId == section.SequenceId),
                        });
                    }

                    // FormatTypeText returns null for a direction other than forward, backward or
                    // pause, and InsertRowValue then skips the value, leaving the Type row one
                    // value shorter than the columns.
                    InsertRowValue("Type", result, FormatTypeText(section.Type));
                    InsertRowValue("Distance", result, _formatHelper.FormatValueUnit(
                        section.Distance,
                        refUnitGroup: defaultUnits4Mechanics.DefaultDistanceUnit,
                        unit: profileUnits.DistanceUnit));

                    InsertRowValue("Position", result, _formatHelper.FormatValueUnit(
                        section.Position,
                        refUnitGroup: defaultUnits4Mechanics.DefaultPositionUnit,
                        unit: profileUnits.PositionUnit));

                    // The absolute value is printed, so a backward move at -0.5 shows 0.5; the
                    // sign is shown in the Type row instead.
                    InsertRowValue("MaxVelocity", result, _formatHelper.FormatValueUnit(
                        Math.Abs(section.MaxVelocity),
                        refUnitGroup: defaultUnits4Mechanics.VelocityUnitGroup,
                        unit: profileUnits.MaxVelocityUnit));

                    InsertRowValue("Acceleration", result, _formatHelper.FormatValueUnit(
                        section.Acceleration,
                        refUnitGroup: defaultUnits4Mechanics.AccelerationUnitGroup,
                        unit: profileUnits.AccelerationUnit));

                    InsertRowValue("Jerk", result, _formatHelper.FormatValueUnit(
                        section.Jerk,
                        refUnitGroup: defaultUnits4Mechanics.JerkUnitGroup,
                        unit: profileUnits.JerkUnit));

                    // One Duration cell lists all subsection durations, one per line joined with
                    // CRLF; three subsections give three lines in one cell.
                    InsertRowValue("Duration", result, string.Join(
                        "\r\n",
                        section.SubsectionDuration.Select(s => _formatHelper.FormatValueUnit(
                            s,
                            refUnitGroup: UnitGroupId.Time,
                            unit: profileUnits.DurationUnit).ToString())));

                    // Durations and cumulative time use the Time unit group as reference,
                    // converted to the restored profile units.
                    InsertRowValue("CumulativeTime", result, _formatHelper.FormatValueUnit(
                        section.CumulativeTime,
                        refUnitGroup: UnitGroupId.Time,
                        unit: profileUnits.CumulatedTimeUnit));
                }

                // The jerk row is built and filled first and removed only when no section has
                // positive jerk, so a profile whose jerks are all 0 prints no jerk row.
                if (!hasJerk)
                {
                    ProfileRow jerkRow = result.Rows.Find(r => r.Id.Equals("Jerk"));
                    if (jerkRow != null)
                    {
                        result.Rows.Remove(jerkRow);
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                // The null-conditional call tolerates a logger that returns no instance, and the
                // whole profile table is dropped on any exception.
                _sizerLogging.GetLogger(nameof(MotionProfileDataSourceHelper))?.Error(ex, _logMessageErrorHeader);
                return null;
            }
        }

        /// <summary>
        /// Gets the additional data.
        /// </summary>
        /// <param name="list">The section list.</param>
        /// <param name="profileUnits">The profile units.</param>
        /// <returns>
        /// Table with excel style cells, rows and columns with the additional values.
        /// </returns>
        internal PrintableTable<ProfileRow> GetAdditionalData(
            IList<MotionProfileSection> list,
            MotionProfileTableUnits profileUnits)
        {
            // Eight visibility flags; indices 0 to 6 map to polar distance, polar angle, mass,
            // inertia, force, torque and angle, in that order, both for row creation and for value
            // insertion.
            var isAdditionalValueVisibleList = new []
            {
                true, true, true, true, true, true, true, true
            };
            try
            {
                // Each flag is true when any section has a value the Significance comparer does
                // not treat as equal to zero. A null list throws ArgumentNullException from Any,
                // which the catch below turns into a null table.
                isAdditionalValueVisibleList[0] = list.Any(s => !Siemens.Sizer.Significance.Compare.Double.IsEqual(s.PolarDistance, 0.0));
                isAdditionalValueVisibleList[1] = list.Any(s => !Siemens.Sizer.Significance.Compare.Double.IsEqual(s.PolarAngle, 0.0));
                isAdditionalValueVisibleList[2] =
                    list.Any(s => !Siemens.Sizer.Significance.Compare.Double.IsEqual(s.AdditionalMass, 0.0));
                isAdditionalValueVisibleList[3] =
                    list.Any(s => !Siemens.Sizer.Significance.Compare.Double.IsEqual(s.AdditionalInertia, 0.0));
                isAdditionalValueVisibleList[4] =
                    list.Any(s => !Siemens.Sizer.Significance.Compare.Double.IsEqual(s.AdditionalForce, 0.0));
                isAdditionalValueVisibleList[5] =
                    list.Any(s => !Siemens.Sizer.Significance.Compare.Double.IsEqual(s.AdditionalTorque, 0.0));
                isAdditionalValueVisibleList[6] =
                    list.Any(s => !Siemens.Sizer.Significance.Compare.Double.IsEqual(s.AdditionalAngle, 0.0));
                // Rows are created only for visible quantities, in the fixed flag order, so a
                // table where only mass and torque are non-zero has exactly those two rows.
                var jrows = new List<ProfileRow>();

                if (isAdditionalValueVisibleList[0])
                {
                    jrows.Add(new ProfileRow
                    {
                        Id = "PolarDistance",
                        Description =
                            _formatHelper.GetTranslatedText("ID_MotionProfile_PolarDistance"),
                        Unit = _formatHelper.GetTranslatedText(
                            _formatHelper.GetUnitText(profileUnits.PolarDistanceUnit)),
                        Symbol = "R<sub>add</sub>"
                    });
                }

                if (isAdditionalValueVisibleList[1])
                {
                    jrows.Add(new ProfileRow
                    {
                        Id = "PolarAngle",
                        Description =
                            _formatHelper.GetTranslatedText("ID_MotionProfile_PolarAngle"),
                        Unit = _formatHelper.GetTranslatedText(
                            _formatHelper.GetUnitText(profileUnits.PolarAngleUnit)),
                        Symbol = "φ<sub>add</sub>"
                    });
                }

                if (isAdditionalValueVisibleList[2])
                {
                    jrows.Add(new ProfileRow
                    {
                        Id = "AdditionalMass",
                        Description =
                            _formatHelper.GetTranslatedText("ID_MotionProfile_AdditionalMass"),
                        Unit = _formatHelper.GetTranslatedText(
                            _formatHelper.GetUnitText(profileUnits.AdditionalMassUnit)),
                        Symbol = "m<sub>add</sub>"
                    });
                }

                if (isAdditionalValueVisibleList[3])
                {
                    jrows.Add(new ProfileRow
                    {
                        Id = "AdditionalInertia",
                        Description =
                            _formatHelper.GetTranslatedText("ID_MotionProfile_AdditionalInertia"),
                        Unit = _formatHelper.GetTranslatedText(
                            _formatHelper.GetUnitText(profileUnits.AdditionalInertiaUnit)),
                        Symbol = "J<sub>add</sub>"
                    });
                }

                if (isAdditionalValueVisibleList[4])
                {
                    jrows.Add(new ProfileRow
                    {
                        Id = "AdditionalForce",
                        Description =
                            _formatHelper.GetTranslatedText("ID_MotionProfile_AdditionalForce_Tooltip"),
                        Unit = _formatHelper.GetTranslatedText(
                            _formatHelper.GetUnitText(profileUnits.AdditionalForceUnit)),
                        Symbol = "F<sub>add</sub>"
                    });
                }

                if (isAdditionalValueVisibleList[5])
                {
                    jrows.Add(new ProfileRow
                    {
                        Id = "AdditionalTorque",
                        Description =
                            _formatHelper.GetTranslatedText("ID_MotionProfile_AdditionalTorque"),
                        Unit = _formatHelper.GetTranslatedText(
                            _formatHelper.GetUnitText(profileUnits.AdditionalTorqueUnit)),
                        Symbol = "M<sub>add</sub>"
                    });
                }

                if (isAdditionalValueVisibleList[6])
                {
                    jrows.Add(new ProfileRow
                    {
                        Id = "AdditionalAngle",
                        Description =
                            _formatHelper.GetTranslatedText("ID_MotionProfile_AdditionalAngle"),
                        Unit = _formatHelper.GetTranslatedText(
                            _formatHelper.GetUnitText(profileUnits.AdditionalAngleUnit)),
                        Symbol = "α<sub>add</sub>"
                    });
                }

                // The table is built before the empty check; when sections exist but every value
                // is zero, a table with column headers and no rows is returned.
                var result = new PrintableTable<ProfileRow>
                {
                    HeaderText = _formatHelper.GetTranslatedText("ID_MotionProfile_Print_AdditionalHeader"),
                    Rows = jrows
                };

                // With an empty list every flag is already false, and null is returned instead of
                // an empty table.
                if (list.Count == 0)
                {
                    return null;
                }

                // Column keys match those of the motion profile table, so both tables line up by
                // sequence and section.
                foreach (MotionProfileSection section in list)
                {
                    result.Headers.Add(
                        $"{section.SequenceId}_{section.SectionId}",
                        $"{section.SequenceId} / {section.SectionId}");
                    // Each value is inserted only when its row exists, keeping one value per
                    // column in every visible row.
                    if (isAdditionalValueVisibleList[0])
                    {
                        InsertRowValue("PolarDistance", result, _formatHelper.FormatValueUnit(section.PolarDistance,
                            refUnitGroup: UnitGroupId.Distance,
                            unit: profileUnits.PolarDistanceUnit));
                    }

                    if (isAdditionalValueVisibleList[1])
                    {
                        // Polar and additional angles share the Angular reference group and each
                        // converts to its own restored unit.
                        InsertRowValue("PolarAngle", result, _formatHelper.FormatValueUnit(section.PolarAngle,
                            refUnitGroup: UnitGroupId.Angular,
                            unit: profileUnits.PolarAngleUnit));
                    }

                    if (isAdditionalValueVisibleList[2])
                    {
                        InsertRowValue("AdditionalMass", result, _formatHelper.FormatValueUnit(section.AdditionalMass,
                            refUnitGroup: UnitGroupId.Mass,
                            unit: profileUnits.AdditionalMassUnit));
                    }

                    if (isAdditionalValueVisibleList[3])
                    {
                        InsertRowValue(
                            "AdditionalInertia",
                            result,
                            _formatHelper.FormatValueUnit(section.AdditionalInertia,
                                refUnitGroup: UnitGroupId.MomentOfInertia,
                                unit: profileUnits.AdditionalInertiaUnit));
                    }

                    if (isAdditionalValueVisibleList[4])
                    {
                        InsertRowValue(
                            "AdditionalForce",
                            result,
                            _formatHelper.FormatValueUnit(section.AdditionalForce,
                                refUnitGroup: UnitGroupId.Force,
                                unit: profileUnits.AdditionalForceUnit));
                    }

                    if (isAdditionalValueVisibleList[5])
                    {
                        InsertRowValue(
                            "AdditionalTorque",
                            result,
                            _formatHelper.FormatValueUnit(section.AdditionalTorque,
                                refUnitGroup: UnitGroupId.Torque,
                                unit: profileUnits.AdditionalTorqueUnit));
                    }

                    if (isAdditionalValueVisibleList[6])
                    {
                        InsertRowValue("AdditionalAngle", result, _formatHelper.FormatValueUnit(section.AdditionalAngle,
                            refUnitGroup: UnitGroupId.Angular,
                            unit: profileUnits.AdditionalAngleUnit));
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                _sizerLogging.GetLogger(nameof(MotionProfileDataSourceHelper))?.Error(ex, _logMessageErrorHeader);
                return null;
            }
        }

        /// <summary>
        /// Method to create printable mechanics load data.
        /// </summary>
        /// <param name="mechanicsInputs">The list of the Measurement point for the mechanics tab print.</param>
        /// <param name="transmissionLabel">The transmission name.</param>
        /// <param name="isMerged">Flag to check if the sequences are merged.</param>
        /// <param name="isMotorSelected">Check if the motor is selected.</param>
        /// <param name="isGearedMotor">If Geared Motor is selected.</param>
        /// <param name="isLoadDistributionActive">Check if load distribution is active or not.</param>
        /// <returns>The printable load data for mechanics.</returns>
        internal PrintableTable<ProfileRow> GetMechanicsLoadData(
            IList<MeasurementPoint> mechanicsInputs,
            (string Name, TransmissionTypes GearType)? transmissionLabel,
            bool isMerged,
            bool isMotorSelected,
            bool isGearedMotor,
            bool isLoadDistributionActive)
        {
            // A missing label means no external transmission; GetMotionProfileTableData passes
            // null exactly when the transmission list is empty.
            bool noTransmissionAvailable = !transmissionLabel.HasValue;
            try
            {
                // An empty list gives no table; a null list throws here and is logged, and the
                // method returns null.
                if (mechanicsInputs.Count == 0)
                {
                    return null;
                }

                // A geared motor without transmissions gets no mechanics table; its load is shown
                // by the geared output table instead.
                if (isGearedMotor && noTransmissionAvailable)
                {
                    return null;
                }

                // With load distribution and no transmission no mechanics table is built either.
                if (noTransmissionAvailable && isLoadDistributionActive)
                {
                    return null;
                }

                string headerText;
                // Traces: no transmission with a selected motor gives the translated
                // ID_MotorOutput text; a transmission with isMerged false gives the named
                // transmission header; a transmission with isMerged true gives the translated
                // ID_ExternalTransmissonsOutput text.
                if (isMotorSelected || !noTransmissionAvailable)
                {
                    string defaultHeaderTextId = noTransmissionAvailable
                        ? "ID_MotorOutput"
                        : "ID_ExternalTransmissonsOutput";

                    headerText = GetTransmissionHeaderText(
                        transmissionLabel,
                        defaultHeaderTextId,
                        isMerged);
                }
                else
                {
                    // Only reached with no motor and no transmission, giving the same motor output
                    // text as the first branch would.
                    headerText = _formatHelper.GetTranslatedText("ID_MotorOutput");
                }

                // The arguments pass isMotorSelected as isMotorOutput together with a false
                // isMotorSelected, so only the three base rows exist; motor values that InsertRows
                // would add find no row and are skipped.
                var result = new PrintableTable<ProfileRow>
                {
                    HeaderText = headerText,
                    Rows = InsertHeaderRows(false, false, isMotorSelected)
                };

                // Each measurement point adds one column to each of the three base rows.
                foreach (MeasurementPoint measurementPoint in mechanicsInputs)
                {
                    InsertRows(result, measurementPoint, isMotorSelected);
                }

                return result;
            }
            catch (Exception ex)
            {
                _sizerLogging.GetLogger(nameof(MotionProfileDataSourceHelper))?.Error(ex, _logMessageErrorHeader);
                return null;
            }
        }

        /// <summary>
        /// Method to create printable geared load data.
        /// </summary>
        /// <param name="gearboxOutputs">The list of the Measurement point for the geared output print.</param>
        /// <param name="gearedMotorOutputs">The list of the measurement point for the geared motor output.</param>
        /// <param name="transmissionLabel">The transmission name.</param>
        /// <param name="isMotorSelected">Check if the motor is selected.</param>
        /// <param name="hasTransmission">If the motor has a transmission attached.</param>
        /// <param name="isLoadDistributionActive">Check if load distribution is active or not.</param>
        /// <returns>The printable load data for geared motor output.</returns>
        internal PrintableTable<ProfileRow> GetGearedLoadData(
            IList<MeasurementPoint> gearboxOutputs,
            IList<GearedMotorOutput> gearedMotorOutputs,
            (string Name, TransmissionTypes GearType)? transmissionLabel,
            bool isMotorSelected,
            bool hasTransmission,
            bool isLoadDistributionActive)
        {
            try
            {
                // A transmission counts as gearbox output even when the gearbox output list is
                // empty.
                bool hasGearedMotorOutputs = gearedMotorOutputs.Any();
                // With gearbox outputs or any transmission, this is true even when
                // gearedMotorOutputs is empty.
                bool hasGearboxOutput = gearboxOutputs.Any() || hasTransmission;

                // The label here is the second transmission, so with fewer than two transmissions
                // and no geared motor outputs there is no geared table.
                if (!transmissionLabel.HasValue && !hasGearedMotorOutputs)
                {
                    return null;
                }

                // With load distribution the table survives only when geared motor outputs exist
                // and there are neither gearbox outputs nor transmissions.
                if ((!hasGearedMotorOutputs || hasGearboxOutput) && isLoadDistributionActive)
                {
                    return null;
                }

                // Geared motor outputs force the generic ID_GearedMotorOutput text; otherwise the
                // header names the second transmission.
                string gearedMotorHeaderText = GetTransmissionHeaderText(
                   transmissionLabel,
                   defaultTextId: "ID_GearedMotorOutput",
                   useDefault: hasGearedMotorOutputs);
                // The gearbox torque and load inertia rows are added only when geared motor
                // outputs exist; the motor rows never appear, because isMotorOutput is false.
                var result = new PrintableTable<ProfileRow>
                {
                    HeaderText = gearedMotorHeaderText,
                    Rows = InsertHeaderRows(isMotorSelected, hasGearedMotorOutputs, false)
                };

                // for gearbox as Gearbox Output sections
                foreach (MeasurementPoint measurementPoint in gearboxOutputs)
                {
                    // Gearbox output columns come first; plain measurement points fill only the
                    // three base rows.
                    InsertRows(result, measurementPoint, isMotorSelected);
                }

                // for geared output with motor
                foreach (GearedMotorOutput gearedMotorOutput in gearedMotorOutputs)
                {
                    // Geared outputs follow, and their type adds values for the gearbox torque and
                    // load inertia rows.
                    InsertRows(result, gearedMotorOutput, isMotorSelected);
                }

                return result;
            }
            catch (Exception ex)
            {
                _sizerLogging.GetLogger(nameof(MotionProfileDataSourceHelper))?.Error(ex, _logMessageErrorHeader);
                return null;
            }
        }

        /// <summary>
        /// Method to create printable motor output data.
        /// </summary>
        /// <param name="motorOutputs">The list of the measurement point for the motor output.</param>
        /// <param name="isMotorSelected">Check if the motor is selected.</param>
        /// <param name="isGearedMotor">If Geared Motor is selected.</param>
        /// <param name="isLoadDistributionActive">Check if load distribution is active or not.</param>
        /// <returns>The printable load data for mechanics.</returns>
        internal PrintableTable<ProfileRow> GetMotorLoadData(
            IList<MotorOutput> motorOutputs,
            bool isMotorSelected,
            bool isGearedMotor,
            bool isLoadDistributionActive)
        {
            try
            {
                // An empty list gives no motor table; a null list throws here and the catch
                // returns null.
                if (motorOutputs.Count == 0)
                {
                    return null;
                }

                // A geared motor under load distribution gets no motor table.
                if (isGearedMotor && isLoadDistributionActive)
                {
                    return null;
                }

                // Motor-specific rows exist only when a motor is selected, because isMotorOutput
                // is always true here.
                var result = new PrintableTable<ProfileRow>()
                {
                    HeaderText = _formatHelper.GetTranslatedText("ID_MotionProfile_Print_MotorLoadHeader"),
                    Rows = InsertHeaderRows(isMotorSelected, false, true)
                };

                foreach (MotorOutput motorOutput in motorOutputs)
                {
                    // The distribution flag becomes hideMotorOutput, so under load distribution
                    // only the mechanical torque of the motor rows gets values while electrical
                    // torque, inertias and frequency stay empty.
                    InsertRows(result, motorOutput, isMotorSelected, isLoadDistributionActive);
                }

                return result;
            }
            catch (Exception ex)
            {
                _sizerLogging.GetLogger(nameof(MotionProfileDataSourceHelper))?.Error(ex, _logMessageErrorHeader);
                return null;
            }
        }

        /// <summary>
        /// Inserts the header rows.
        /// </summary>
        /// <param name="isMotorSelected">if motor is selected.</param>
        /// <param name="isGearedMotorOutput">The geared line.</param>
        /// <param name="isMotorOutput">if the motor subtitle shall be used.</param>
        /// <returns>
        /// The headers and their sub-descriptions.
        /// </returns>
        private List<ProfileRow> InsertHeaderRows(
            bool isMotorSelected,
            bool isGearedMotorOutput,
            bool isMotorOutput)
        {
            // Opening tag of the subscript markup; for example "n" + "<sub>" + "max</sub>" yields
            // the maximum speed symbol.
            const string subIndexUnitExpanded = "<sub>";
            // The three base rows (maximum speed, gravitational torque, frictional torque) are
            // present in every load table.
            var rows = new List<ProfileRow>
            {
                new ()
                {
                    // Row ids are resource key names via nameof, and InsertRows uses the same
                    // nameof expressions, so both stay in step when a key is renamed.
                    Id = nameof(Resources.ID_MaximumSpeed),
                    Description = _formatHelper.GetTranslatedText(nameof(Resources.ID_MaximumSpeed)),
                    Unit = _formatHelper.GetTranslatedText(nameof(Resources.ID_RotationalSpeed_min)),
                    Symbol = $"n{subIndexUnitExpanded}max</sub>"
                },
                new ()
                {
                    Id = nameof(Resources.ID_MotionProfile_Print_GravitationalTorque),
                    Description = _formatHelper.GetTranslatedText(
                        nameof(Resources.ID_MotionProfile_Print_GravitationalTorque)),
                    Unit = _formatHelper.GetTranslatedText(nameof(Resources.ID_Torque_Nm)),
                    Symbol = $"M{subIndexUnitExpanded}g</sub>"
                },
                new ()
                {
                    Id = nameof(Resources.ID_MotionProfile_Print_FrictionalTorque),
                    Description = _formatHelper.GetTranslatedText(
                        nameof(Resources.ID_MotionProfile_Print_FrictionalTorque)),
                    Unit = _formatHelper.GetTranslatedText(nameof(Resources.ID_Torque_Nm)),
                    Symbol = $"M{subIndexUnitExpanded}fr</sub>"
                }
            };

            // The gearbox rows are added after the base rows, giving five rows for a geared table.
            if (isGearedMotorOutput)
            {
                rows.AddRange(
                    new List<ProfileRow>
                    {
                        new ()
                        {
                            Id = nameof(Resources.ID_MotionProfile_Print_StaticDynamicTorque_Gearbox),
                            Description = _formatHelper.GetTranslatedText(
                                nameof(Resources.ID_MotionProfile_Print_StaticDynamicTorque_Gearbox)),
                            Unit = _formatHelper.GetTranslatedText(nameof(Resources.ID_Torque_Nm)),
                            Symbol = $"M{subIndexUnitExpanded}sum</sub>"
                        },
                        new ()
                        {
                            Id = nameof(Resources.ID_MotionProfile_Print_Load_MomentOfInertia),
                            Description = _formatHelper.GetTranslatedText(
                                nameof(Resources.ID_MotionProfile_Print_Load_MomentOfInertia)),
                            Unit = _formatHelper.GetTranslatedText(nameof(Resources.ID_MomentOfInertia_kgxSqrMeter)),
                            Symbol = $"J{subIndexUnitExpanded}load</sub>"
                        }
                    });
            }

            // Five motor rows follow the base rows only when both flags are true, giving eight
            // rows for a motor table with a selected motor.
            if (isMotorOutput && isMotorSelected)
            {
                rows.AddRange(
                    new List<ProfileRow>
                    {
                        new ()
                        {
                            Id = nameof(Resources.ID_MotionProfile_Print_StaticDynamicTorque_Motor),
                            Description = _formatHelper.GetTranslatedText(
                                nameof(Resources.ID_MotionProfile_Print_StaticDynamicTorque_Motor)),
                            Unit = _formatHelper.GetTranslatedText(nameof(Resources.ID_Torque_Nm)),
                            Symbol = $"M{subIndexUnitExpanded}mech</sub>"
                        },
                        new ()
                        {
                            Id = nameof(Resources.ID_MotionProfile_Print_StaticDynamic_Electrical_Torque),
                            Description = _formatHelper.GetTranslatedText(
                                nameof(Resources.ID_MotionProfile_Print_StaticDynamic_Electrical_Torque)),
                            Unit = _formatHelper.GetTranslatedText(nameof(Resources.ID_Torque_Nm)),
                            Symbol = $"M{subIndexUnitExpanded}el</sub>"
                        },
                        new ()
                        {
                            Id = nameof(Resources.ID_MomentOfInertia_External),
                            Description = _formatHelper.GetTranslatedText(
                                nameof(Resources.ID_MomentOfInertia_External)),
                            Unit = _formatHelper.GetTranslatedText(
                                nameof(Resources.ID_MomentOfInertia_kgxSqrCentiMeter)),
                            Symbol = $"J{subIndexUnitExpanded}ext</sub>"
                        },
                        new ()
                        {
                            Id = nameof(Resources.ID_MomentOfInertia_Internal),
                            Description = _formatHelper.GetTranslatedText(
                                nameof(Resources.ID_MomentOfInertia_Internal)),
                            Unit = _formatHelper.GetTranslatedText(
                                nameof(Resources.ID_MomentOfInertia_kgxSqrCentiMeter)),
                            Symbol = $"J{subIndexUnitExpanded}int</sub>"
                        },
                        new ()
                                {
                                    Id = nameof(Resources.ID_MotionProfile_Print_OpFreq),
                                    Description = _formatHelper.GetTranslatedText(
                                        nameof(Resources.ID_MotionProfile_Print_OpFreq)),
                                    Unit = _formatHelper.GetTranslatedText(nameof(Resources.ID_Frequency_Hz)),
                                    Symbol = $"f{subIndexUnitExpanded}op</sub>"
                                }
                    });
            }

            return rows;
        }

        /// <summary>
        /// Default units of the mechanical system's motion kind: rotary units for a rotary model, else linear.
        /// </summary>
        private DefaultUnits4Mechanics GetDefaultUnitsForMechanics()
        {
            // The argument is true for every model type except RotaryModel, including a missing
            // definition, because a null ModelType is not equal to RotaryModel.
            return new DefaultUnits4Mechanics(
                _mechanicalSystemForMotionProfilePrint.MechanicalSystemDefinition?.ModelType != ModelType.RotaryModel);
        }

        /// <summary>
        /// Insert sequence and step values into the list.
        /// </summary>
        /// <param name="result">The motion profile result.</param>
        /// <param name="measurementPoint">The measurement point for the table value.</param>
        /// <param name="isMotorSelected">IsMotorSelected flag.</param>
        /// <param name="hideMotorOutput">The hide motor output flag.</param>
        private void InsertRows(
            PrintableTable<ProfileRow> result,
            MeasurementPoint measurementPoint,
            bool isMotorSelected,
            bool hideMotorOutput = false)
        {
            // These three values are written for every point type; a point must supply all three,
            // or the table columns go out of step.
            InsertRowValue(
                nameof(Resources.ID_MaximumSpeed),
                result,
                _formatHelper.FormatValueUnit(
                    new NumericOutputValue(measurementPoint.MaximumSpeed, UnitGroupId.NotDefined)));

            // Torques are passed with 0.01 as the second FormatValueUnit argument; the inertia and
            // frequency values are formatted without it.
            InsertRowValue(
                nameof(Resources.ID_MotionProfile_Print_GravitationalTorque),
                result,
                _formatHelper.FormatValueUnit(
                    new NumericOutputValue(measurementPoint.TorqueGravity, UnitGroupId.NotDefined), 0.01));

            InsertRowValue(
                nameof(Resources.ID_MotionProfile_Print_FrictionalTorque),
                result,
                _formatHelper.FormatValueUnit(
                    new NumericOutputValue(measurementPoint.TorqueFriction, UnitGroupId.NotDefined), 0.01));

            // Only GearedMotorOutput points fill the gearbox torque and load inertia rows; for
            // other points these rows get nothing in this column.
            if (measurementPoint is GearedMotorOutput gearedMotorOutput)
            {
                InsertRowValue(
                    nameof(Resources.ID_MotionProfile_Print_StaticDynamicTorque_Gearbox),
                    result,
                    _formatHelper.FormatValueUnit(
                        new NumericOutputValue(gearedMotorOutput.SumTorqueWithoutJMot, UnitGroupId.NotDefined), 0.01));

                InsertRowValue(
                    nameof(Resources.ID_MotionProfile_Print_Load_MomentOfInertia),
                    result,
                    _formatHelper.FormatValueUnit(
                        new NumericOutputValue(gearedMotorOutput.MomentOfInertia, UnitGroupId.NotDefined)));
            }

            // Motor rows are filled only for MotorOutput points with a selected motor, matching
            // the rows InsertHeaderRows creates for that case.
            if (measurementPoint is MotorOutput motorOutput && isMotorSelected)
            {
                InsertRowValue(
                    nameof(Resources.ID_MotionProfile_Print_StaticDynamicTorque_Motor),
                    result,
                    _formatHelper.FormatValueUnit(
                        new NumericOutputValue(motorOutput.SumTorqueWithoutJMot, UnitGroupId.NotDefined),
                            0.01));

                // When hidden, only the mechanical torque is written, leaving the remaining four
                // motor rows without values for this column.
                if (!hideMotorOutput)
                {
                    InsertRowValue(
                        nameof(Resources.ID_MotionProfile_Print_StaticDynamic_Electrical_Torque),
                        result,
                        _formatHelper.FormatValueUnit(
                            new NumericOutputValue(motorOutput.ElectricalTorque, UnitGroupId.NotDefined),
                            0.01));

                    // The inertia is given as kg·m² and requested in kg·cm², matching the unit of
                    // its header row; for example 0.001 kg·m² equals 10 kg·cm².
                    InsertRowValue(nameof(Resources.ID_MomentOfInertia_External), result,
                        _formatHelper.FormatValueUnit(
                            refValue: motorOutput.ExternalInertia,
                            refUnitGroup: UnitId.Kg_SqrMeter,
                            unit: UnitId.Kg_SqrCentiMeter));

                    InsertRowValue(nameof(Resources.ID_MomentOfInertia_Internal), result,
                        _formatHelper.FormatValueUnit(
                            refValue: motorOutput.InternalInertia,
                            refUnitGroup: UnitId.Kg_SqrMeter,
                            unit: UnitId.Kg_SqrCentiMeter));

                    InsertRowValue(nameof(Resources.ID_MotionProfile_Print_OpFreq), result,
                        _formatHelper.FormatValueUnit(
                            new NumericOutputValue(motorOutput.OperatingFrequency, UnitGroupId.NotDefined)));
                }
            }
        }

        /// <summary>
        /// Inserts the row value.
        /// </summary>
        /// <param name="rowId">The row identifier.</param>
        /// <param name="profileData">The table data.</param>
        /// <param name="value">The row value.</param>
        private void InsertRowValue(
            string rowId,
            PrintableTable<ProfileRow> profileData,
            string value)
        {
            // The first row with a matching Id is used, and a null table or row list yields no
            // row.
            ProfileRow row = profileData?.Rows?.Find(r => r.Id == rowId);
            // A missing row or a null value is skipped silently, which is how optional rows and
            // unmapped directions avoid errors.
            if (row == null || value is null)
            {
                return;
            }

            // Values accumulate in call order, so the Nth value of each row belongs to the Nth
            // column header.
            row.Values.Add(value);
        }

        /// <summary>
        /// Formats the type text.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Formatted text that represents the Direction Type of the motion profile section.</returns>
        public string FormatTypeText(DirectionType type)
        {
            // Forward and backward are shown as plus and minus signs, while a pause is shown as
            // translated text.
            switch (type)
            {
                case DirectionType.Forward:
                    return "+";
                case DirectionType.Backward:
                    return "-";
                case DirectionType.Pause:
                    return _formatHelper.GetTranslatedText("ID_MotionProfile_Print_DirectionType_Pause");
                // Unknown directions give null, which InsertRowValue drops.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Turns a gear type into the text inserted into the transmission header template.
        /// </summary>
        private string FormatGearTypeText(TransmissionTypes type)
        {
            switch (type)
            {
                case TransmissionTypes.None:
                    return string.Empty;

                case TransmissionTypes.SimpleGear:
                    return _formatHelper.GetTranslatedText("ID_Mechanics_Gearbox_GeneralGearbox");

                // Other gear types give null, which string.Format renders as an empty string in
                // the header.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds a header either from a translated default text id or from the transmission header
        /// template.
        /// </summary>
        private string GetTransmissionHeaderText(
            (string Name, TransmissionTypes GearType)? transmissionLabel,
            string defaultTextId = null,
            bool useDefault = false)
        {
            // Without a default id the fallback is an empty string.
            string resultText = string.IsNullOrEmpty(defaultTextId)
                ? string.Empty : _formatHelper.GetTranslatedText(defaultTextId);

            // The transmission template wins only when a label exists and useDefault is false.
            // Example: label (G1, SimpleGear) with useDefault false gives the formatted template;
            // the same label with useDefault true gives the translated default text.
            if (!useDefault && transmissionLabel.HasValue)
            {
                // The translated template receives the name and the gear-type text as format
                // arguments 0 and 1, and only its first letter is capitalized afterwards.
                resultText = _formatHelper.CapitalizeFirstLetterOnly(
                    string.Format(
                        _formatHelper.GetTranslatedText("ID_MotionProfile_Print_TransmissionHeader"),
                        transmissionLabel!.Value.Name,
                        FormatGearTypeText(transmissionLabel!.Value.GearType)
                    ));
            }

            return resultText;
        }

        /// <summary>
        /// Appends the translated input marker to the header of the element that serves as
        /// mechanics input.
        /// </summary>
        private string FixHeaderText(
            string type,
            string originalText,
            MotionProfileCurveProperties curveProperties,
            bool hasTransmission)
        {
            // Without properties, or for an unknown type, the original text is returned unchanged.
            string result = originalText;
            bool isInput = false;
            if (curveProperties != null)
            {
                switch (type)
                {
                    // The first transmission is marked whenever its chart is visible.
                    case "LoadTransmission1":
                        isInput = curveProperties.IsFirstTransmissionVisible();
                        break;
                    // The second transmission is marked only when it is visible and the first is
                    // not.
                    case "LoadTransmission2":
                        if (curveProperties.IsSecondTransmissionVisible())
                        {
                            isInput = !curveProperties.IsFirstTransmissionVisible();
                        }

                        break;
                    // A geared motor output is marked only for a geared motor without
                    // transmission.
                    case "GearedMotorOutput":
                        if (curveProperties.IsGearedMotor)
                        {
                            isInput = !hasTransmission;
                        }

                        break;
                    // The motor output is marked only for a non-geared motor without transmission.
                    case "MotorOutput":
                        if (!curveProperties.IsGearedMotor)
                        {
                            isInput = !hasTransmission;
                        }

                        break;
                }
            }

            // Example: header "Motor output" becomes "Motor output (= X)", where X is the
            // translated ID_Mechanics_Input text.
            if (isInput)
            {
                result = originalText + " (= " + _formatHelper.GetTranslatedText("ID_Mechanics_Input") + ")";
            }

            return result;
        }
    }
}
