/*
 * Builds printable measurement points for a motion profile. After checking the profile and its
 * load cycle, it computes curve pages. If the mechanical parameters allow, it then runs the
 * mechanical system calculation to get merged tool-output segments, merged mechanical-input
 * segments and motor-output segments. These feed the page generator together with the motor flags
 * and the load distribution setting. Without valid mechanical data the pages are still produced,
 * with empty segment lists.
 */
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainServices.MotionProfile;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;
using Shared.Common.DomainServices.Commons.Printing;

namespace Shared.Load.ApplicationServices.MotionProfile.SS_GetLoadDataMeasurementPoints
{
    public class SS_GetLoadDataMeasurementPoints : ServiceBase<GetLoadDataMeasurementPointsInput, GetLoadDataMeasurementPointsResult>, ISS_GetLoadDataMeasurementPoints
    {
        private const int MaxRequestTableSize = 5;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serviceInfrastructure">Reference to service infrastructure.</param>
        public SS_GetLoadDataMeasurementPoints(IServiceInfrastructure serviceInfrastructure)
            : base(serviceInfrastructure, TaskPriority.Low, MaxRequestTableSize)
        {
        }

        /// <summary>
        /// The job function to get profile measurement points.
        /// </summary>
        /// <param name="input">Input parameters of service.</param>
        /// <param name="progress">Progress handling.</param>
        /// <param name="cancelToken">Cancellation handling.</param>
        /// <returns>Result of service.</returns>
        protected override GetLoadDataMeasurementPointsResult JobFunction(GetLoadDataMeasurementPointsInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // Invalid or missing profile or load data yields a result holding null instead of
            // throwing.
            if (!this.CheckInputParameters(input))
            {
                return new GetLoadDataMeasurementPointsResult(null);
            }

            // 1. Get profile curve pages without load data
            var pages = ProfileCalculatorForPrint.CalcData(input.LoadCycleDataFromMotionProfile.Load.LoadSegments, input.MotionProfile);
            // No pages means nothing to measure, so the same null result is returned.
            if (!pages.Any())
            {
                return new GetLoadDataMeasurementPointsResult(null);
            }

            // These lists start empty and stay empty when the mechanical check fails, so step 3
            // then receives no load data for any page.
            var motorOutputSegmentsPage = new List<SegmentLoadDataOnMotorOutput>();
            var toolSegments = new List<LoadSegment>();
            var toolSegmentsMotorInertiaAdded = new List<LoadSegment>();

            // 2. Calc data per segment
            var mechanicalValidationResult = input.MechanicalSystemCalculator?.Calculate();
            // Unlike the curve job's check, parameters here only need values, not IsValid, but a
            // mechanical system definition is required.
            if (AreMechanicalParametersValid(input, mechanicalValidationResult?.Parameters))
            {
                cancelToken.ThrowIfCancellationRequested();
                // Parameters is non-null here because the validity check required a non-empty
                // list.
                var calculatedLoadCycleData = LoadCycleDataCalculator.CalculateMechanicalSystem(mechanicalValidationResult.Parameters, input.LoadCycleDataFromMotionProfile, input.Transmission, input.MechanicalSystemDefinition, null);

                // Use Load as 'Load at tool output'
                toolSegments = ProfileCalculatorForPrint.MergeSubSegments(calculatedLoadCycleData?.Load?.LoadSegments);
                toolSegmentsMotorInertiaAdded = ProfileCalculatorForPrint.MergeSubSegments(calculatedLoadCycleData?.LoadAtMechInput?.LoadSegments);

                // Calc 'Load at motor output' with this data
                motorOutputSegmentsPage.AddRange(input.MotorData.CalculateMotorOutputSegments(toolSegments, calculatedLoadCycleData?.Load?.AdditionalInertiaMotorSide));
            }

            // This check also covers the path where the mechanical block was skipped.
            cancelToken.ThrowIfCancellationRequested();

            // 3. generate page header text and measure points
            var measurementPoints = ProfileCalculatorForPrint.MeasurementPointPages(pages, (toolSegments, toolSegmentsMotorInertiaAdded), motorOutputSegmentsPage, input.MotorData.IsMotorSelected, input.MotorData.IsGearedMotor, input.MotorData.IsAdapterGearMotor, input.IsLoadDistributionActive);

            return new GetLoadDataMeasurementPointsResult(measurementPoints);
        }

        /// <summary>
        /// Requires a profile that is both valid and validated, and load cycle data whose Load
        /// reports valid; any failure makes JobFunction return a null result.
        /// </summary>
        private bool CheckInputParameters(GetLoadDataMeasurementPointsInput input)
        {
            var motionProfile = input.MotionProfile;
            if (motionProfile == null || !motionProfile.IsValid || !motionProfile.IsValidated)
            {
                return false;
            }

            if (input.LoadCycleDataFromMotionProfile == null ||
                !input.LoadCycleDataFromMotionProfile.Load.IsValid)
            {
                return false;
            }

            return true;
        }

        private static bool AreMechanicalParametersValid(GetLoadDataMeasurementPointsInput input, IList<ParameterValue> mechanicalParameters)
        {
            // Element validation applies All directly, so a transmission with an empty element
            // list passes as long as the list itself is not null.
            return input.MechanicalSystemDefinition != null && mechanicalParameters?.Count > 0 && mechanicalParameters.All(parameter => parameter.Value.HasValue) // Validation if all parameters have a value
              && input.Transmission?.Elements != null && input.Transmission.Elements.All(x => x.ParameterEntries.All(parameter => parameter.IsValid)); // Transmission Element Validation
        }
    }
}
