/*
 * Builds the load data provider used for rotary motor dimensioning of one axis. It asks the
 * injected mechanical system data factory for the axis's model type and data provider. It creates
 * a dimensioning calculator except for linear driven models. It reads the motor count, maximum
 * load distribution, radial force data and main-axis tension torque from the axis, then passes
 * everything to the provider.
 */
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.DomainServices.LoadCycle;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Load.DomainServices.MechanicalSystems;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Motor.Infrastructure.Factories.Interfaces;

namespace Desktop.Load.Infrastructure.Factories
{
    public class MechanicalSystemLoadDataProviderForRotaryMotorsFactory : IMechanicalSystemLoadDataProviderForRotaryMotorsFactory
    {
        private readonly IReadOnlyProject _project;

        public MechanicalSystemLoadDataProviderForRotaryMotorsFactory(IReadOnlyProject project,
            IAllLoadsAtStageFactory loadsAtStageFactory,
            IMechanicalSystemDataFactory mechanicalSystemDataFactory,
            IAllLoads4MotorDimensioningCalculatorFactory allLoads4MotorDimensioningCalculatorFactory)
        {
            _project = project;
            LoadsAtStageFactory = loadsAtStageFactory;
            MechanicalSystemDataFactory = mechanicalSystemDataFactory;
            AllLoads4MotorDimensioningCalculatorFactory = allLoads4MotorDimensioningCalculatorFactory;
        }

        /// <summary>
        /// These collaborators are set once in the constructor and only read by Create.
        /// </summary>
        private IAllLoadsAtStageFactory LoadsAtStageFactory { get; }

        private IMechanicalSystemDataFactory MechanicalSystemDataFactory { get; }

        private IAllLoads4MotorDimensioningCalculatorFactory AllLoads4MotorDimensioningCalculatorFactory { get; }

        public IMechanicalSystemLoadDataProviderForRotaryMotors Create(string axisId, LoadDistribution loadDistribution)
        {
            var axis = _project?.GetAxis(axisId);
            // An unknown axis, or a null project, yields null instead of a provider.
            if (axis == null)
            {
                return null;
            }

            // The model type decides below whether a dimensioning calculator is created at all.
            var modelType = MechanicalSystemDataFactory.GetMechanicalSystemModelType(axis.Id);

            var mechanicalSystemLoadDataProvider = MechanicalSystemDataFactory.GetMechanicalSystemDataProvider(axis.Id, loadDistribution);

            IAllLoads4MotorDimensioningCalculator allLoads4MotorDimensioningCalculator = null;

            // Linear-motor feeders get no dimensioning calculator; the provider receives null for them.
            if (modelType != ModelType.LinearDrivenModel)
            {
                allLoads4MotorDimensioningCalculator = AllLoads4MotorDimensioningCalculatorFactory.Create(axis.Id, loadDistribution);
            }

            // If either read throws InvalidOperationException, both values are reset to one motor
            // and 100. So when only the second read fails, a motor count already read is
            // overwritten with 1.
            int numberOfMotors;
            double maxLoadDistribution;
            try
            {
                numberOfMotors = axis.GetLoadDistributionSettings().GetNumberOfMotors();
                maxLoadDistribution = axis.GetLoadDistributionSettings().GetMaxLoadDistribution().Value;
            }
            catch (System.InvalidOperationException)
            {
                numberOfMotors = 1;
                maxLoadDistribution = 100;
            }
            ExternalRadialForceData radialForceData = null;
            // Unlike the validator factory, this leaves the radial force data null when the axis
            // has no mechanical system or no stored data.
            axis.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem()?.TryGetRadialForceData(out radialForceData);

            // The second tuple element takes the inferred name Value. This read sits outside the
            // try block, so an exception from it reaches the caller.
            var mainSettingsControlData = (IsMainAxis: axis.IsMainAxis(), axis.GetLoadDistributionSettings().GetTensionTorque().Value);

            return new MechanicalSystemLoadDataProviderForRotaryMotors(allLoads4MotorDimensioningCalculator,
                mechanicalSystemLoadDataProvider, LoadsAtStageFactory,
                (numberOfMotors, maxLoadDistribution), radialForceData, mainSettingsControlData);
        }
    }
}
