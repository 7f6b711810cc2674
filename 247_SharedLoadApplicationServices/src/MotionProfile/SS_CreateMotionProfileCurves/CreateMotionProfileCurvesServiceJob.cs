/*
 * Produces motion profile curves for one request. It takes the load cycle from a freshly validated
 * motion profile, or else from the last valid one. When every mechanical and transmission
 * parameter is usable, it first runs the mechanical system calculation on that load cycle. The
 * curves are then built by one of two curve calculator paths, chosen by whether the torque is
 * sinusoidal for the model type. Missing input or load yields an empty dictionary rather than
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainServices.MechanicalSystems;
using Shared.Load.DomainServices.MotionProfile;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons;

namespace Shared.Load.ApplicationServices.MotionProfile.SS_CreateMotionProfileCurves
{
    public class CreateMotionProfileCurvesServiceJob : ServiceJobExBase<CreateMotionProfileCurvesInput, CreateMotionProfileCurvesResult>
    {
        public CreateMotionProfileCurvesServiceJob(IServiceInfrastructure serviceInfrastructure)
            : base(serviceInfrastructure)
        {
        }

        public override CreateMotionProfileCurvesResult Execute(CreateMotionProfileCurvesInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            var sequences = GetLoadCycle(input);
            // GetLoadCycle already tolerates a null input, so both checks sit together here; an
            // absent load cycle or Load gives an empty, non-null curve dictionary.
            if (input == null || sequences?.Load == null)
            {
                return new CreateMotionProfileCurvesResult(new Dictionary<string, ICollection<Shared.Common.DomainModel.Commons.Curves.DataClasses.CurvePoint2D>>());
            }

            var mechanicalValidationResult = input.MechanicalSystemCalculator?.Calculate();
            LoadCycleData calculatedLoadCycleData = null;

            // When this check fails, the load cycle data stays null and null is handed to the
            // curve calculator in place of mechanical results.
            if (CheckMechanicalParameters(input, mechanicalValidationResult?.Parameters))
            {
                calculatedLoadCycleData = LoadCycleDataCalculator.CalculateMechanicalSystem(mechanicalValidationResult?.Parameters, sequences, input.Transmission, input.MechanicalSystem, null);
            }

            // Checked after the possibly costly mechanical calculation, so a cancelled request
            // stops before curve building.
            cancelToken.ThrowIfCancellationRequested();

            Dictionary<string, ICollection<Shared.Common.DomainModel.Commons.Curves.DataClasses.CurvePoint2D>> result;
            // A missing mechanical result is replaced by an empty parameter list, so the
            // sinusoidal check never receives null.
            if (MechanicalSystemCalculationHelper.IsTorqueSinusoidal(input.MechanicalSystem.ModelType, mechanicalValidationResult?.Parameters ?? new List<ParameterValue>()))
            {
                result = CurveCalculator.CreateCurvesWithSegmentMerge(sequences, calculatedLoadCycleData, input.MotorInertia, input.CalculateForGears);
            }
            else
            {
                result = CurveCalculator.CreateCurves(sequences, calculatedLoadCycleData, input.MotorInertia, input.CalculateForGears, input.MechanicalSystem.ModelType);
            }

            return new CreateMotionProfileCurvesResult(result);
        }

        /// <summary>Returns the load cycle for the current or last valid profile data.</summary>
        /// <param name="input">The curve calculation input, which contains both versions of profile data.</param>
        /// <returns>The load cycle for the current or last valid profile data, if any.</returns>
        private static LoadCycleData GetLoadCycle(CreateMotionProfileCurvesInput input)
        {
            var motionProfileValidationResult = input?.MotionProfileCalculator?.Calculate();
            LoadCycleData loadCycle = null;
            // Comparing with true treats a null validation result the same as an invalid profile,
            // falling back to LastValidLoadCycle, which may itself be null.
            if (motionProfileValidationResult?.ProfileIsValid == true)
            {
                loadCycle = motionProfileValidationResult.LoadCycle;
            }
            else
            {
                loadCycle = input?.LastValidLoadCycle;
            }

            return loadCycle;
        }

        /// <summary>
        /// Passes only if there is at least one mechanical parameter, each having a value and being
        /// valid, and the transmission has a non-null element list in which every entry of every
        /// element is valid; an empty element list counts as valid.
        /// </summary>
        private static bool CheckMechanicalParameters(CreateMotionProfileCurvesInput input, IList<ParameterValue> mechanicalParameters)
        {
            return mechanicalParameters != null && mechanicalParameters.Any() && mechanicalParameters.All(parameter => parameter.Value.HasValue && parameter.IsValid)
              && input.Transmission?.Elements != null && (!input.Transmission.Elements.Any() || input.Transmission.Elements.All(parameters => parameters.ParameterEntries.All(parameter => parameter.IsValid)));
        }
    }
}
