/*
 * Builds providers of mechanical system data for axes and DC links, and answers model-type and
 * torque questions about an axis. For each axis it chooses one information factory. A mechanical
 * system takes priority, then a load cycle whose group is not of the load-characteristics type,
 * and otherwise an empty load-characteristic factory. The DC link path wraps one such factory per
 * assigned axis, while the single-axis path wraps exactly one. Separate methods build the data for
 * linear-motor dimensioning and for motion profile printing straight from the axis's mechanical
 * system.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.DomainServices.Interfaces.DomainClasses;
using Shared.Load.DomainServices.LoadCycle;
using Shared.Load.DomainServices.MechanicalSystems;
using Shared.Load.DomainServices.MotionProfile;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Load.Infrastructure.Factories
{
    public class MechanicalSystemDataFactory : IMechanicalSystemDataForDcLinkFactory, IMechanicalSystemDataFactory, IMechanicalSystemForMotionProfilePrintFactory, IMechanicalSystemLoadDataProviderForMotorsFactory
    {
        private readonly IReadOnlyProject _project;
        private readonly IAllLoadsAtStageFactory _loadStageFactory;
        private readonly IMechanicalSystemValidatorFactory _mechanicalSystemValidatorFactory;

        public MechanicalSystemDataFactory(
            IReadOnlyProject project,
            IAllLoadsAtStageFactory loadStageFactory,
            IMechanicalSystemValidatorFactory mechanicalSystemValidatorFactory)
        {
            _project = project;
            _loadStageFactory = loadStageFactory;
            _mechanicalSystemValidatorFactory = mechanicalSystemValidatorFactory;
        }

        public IMechanicalSystemDataProviderForDcLink GetMechanicalSystemDataProviderForDcLink(string dcLinkId)
        {
            // An unknown DC link yields an empty axis list, and so a provider with no factories.
            var assignedAxes = _project.GetDCLinkById(dcLinkId)?.GetAssignedAxes() ?? Enumerable.Empty<string>();

            var mechanicalSystemInformationFactories = new List<IMechanicalSystemInformationFactory>();
            foreach (var axis in assignedAxes)
            {
                // Each axis gets the DC link defaults only for the distribution kind it is flagged
                // with. An unknown axis gets neither, making both settings null.
                var gantrySettings = _project.GetAxis(axis)?.GetLoadDistributionSettings().IsGantry() == true ? GantrySettings.DefaultForDcLink : null;
                var mainSubSettings = _project.GetAxis(axis)?.GetLoadDistributionSettings().IsMainSub() == true ? MainSubSettings.DefaultForDcLink : null;
                var loadDistribution = new LoadDistribution { GantrySettings = gantrySettings, MainSubSettings = mainSubSettings };

                mechanicalSystemInformationFactories.Add(GetMechanicalSystemInformationFactory(axis, loadDistribution));
            }

            return new MechanicalSystemDataProvider(mechanicalSystemInformationFactories);
        }

        public ModelType GetMechanicalSystemModelType(string axisId)
        {
            // A load group that has both a mechanical system and a load cycle is resolved by the
            // mechanical system, matching the priority used for information factories.
            var loadGroup = _project.GetAxis(axisId)?.GetLoadAdapter().GetLoadGroup();

            // Velocity constraint (the rotary model) is the fallback model type for a missing axis, a missing
            // definition, or load-characteristic load groups.
            if (loadGroup == null)
            {
                return ModelType.RotaryModel;
            }

            MechanicalSystemDefinition mechanicalSystemDefinition = null;
            if (loadGroup.GetMechanicalSystem() != null)
            {
                loadGroup.GetMechanicalSystem().TryGetMechanicalSystemDefinition(out mechanicalSystemDefinition);
            }
            else if (loadGroup.GetLoadCycle() != null && !loadGroup.HasLoadCharacteristicsLoadType())
            {
                loadGroup.GetLoadCycle().TryGetMechanicalSystemDefinition(out mechanicalSystemDefinition);
            }

            // A lookup that fails, or a load-characteristics group, leaves the definition null and
            // falls back to the rotary model.
            return mechanicalSystemDefinition?.ModelType ?? ModelType.RotaryModel;
        }

        public bool IsTorqueSinusoidal(string axisId)
        {
            // Returns false when the mechanical system is missing or either its parameter values
            // or its definition cannot be read. Otherwise the answer comes from a calculator built
            // from those two values.
            var mechanicalSystem = _project.GetAxis(axisId)?.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem();
            if (mechanicalSystem == null
                || !mechanicalSystem.TryGetParameterValues(out var parameterValues)
                || !mechanicalSystem.TryGetMechanicalSystemDefinition(out var mechanicalSystemDefinition))
            {
                return false;
            }
            var mechanicalCalculator = MechanicalCalculatorFactory.CreateMechanicalCalculator(parameterValues, mechanicalSystemDefinition);
            return mechanicalCalculator.IsTorqueSinusoidal();
        }

        public IMechanicalSystemDataProvider GetMechanicalSystemDataProvider(string axisId, LoadDistribution loadDistribution)
        {
            // Wraps the single axis's factory in a one-element list, so the same provider type
            // serves both single axes and DC links.
            return new MechanicalSystemDataProvider(new List<IMechanicalSystemInformationFactory>() { GetMechanicalSystemInformationFactory(axisId, loadDistribution) });
        }

        private IMechanicalSystemInformationFactory GetMechanicalSystemInformationFactory(string axisId, LoadDistribution loadDistribution)
        {
            var axis = _project.GetAxis(axisId);

            var loadGroup = axis?.GetLoadAdapter().GetLoadGroup();
            if (loadGroup?.GetMechanicalSystem() != null)
            {
                // Only a null distribution is replaced, by the axis's own gantry and main/sub
                // settings. The DC link path always passes a non-null one.
                if (loadDistribution == null)
                {
                    loadDistribution = new LoadDistribution
                    {
                        GantrySettings = axis.GetLoadDistributionSettings()?.GetGantrySettings(),
                        MainSubSettings = axis.GetLoadDistributionSettings()?.GetMainSubSettings()
                    };
                }

                return GetMechanicalSystemInformationFactory(axisId, loadGroup.GetMechanicalSystem(), loadDistribution);
            }

            if (loadGroup?.GetLoadCycle() != null && !loadGroup.HasLoadCharacteristicsLoadType())
            {
                return GetLoadCycleInformationFactory(axisId, loadGroup.GetLoadCycle());
            }

            // Also reached for an unknown axis or missing load group, so every path returns a
            // factory and never null.
            return GetLoadCharacteristicInformationFactory(axisId);
        }

        private MechanicalSystemInformationFactory GetMechanicalSystemInformationFactory(string axisId, IReadOnlyMechanicalSystem mechanicalSystem, LoadDistribution loadDistribution)
        {
            mechanicalSystem.TryGetMechanicalSystemDefinition(out var mechanicalSystemDefinition);
            mechanicalSystem.TryGetTransmission(out var transmission);
            // A validator is created for every axis that has a mechanical system, tied to its id
            // and load distribution.
            var mechanicalSystemValidator = _mechanicalSystemValidatorFactory.Create(axisId, loadDistribution);

            return new MechanicalSystemInformationFactory(axisId, mechanicalSystemDefinition, transmission, mechanicalSystemValidator);
        }

        private static LoadCycleInformationFactory GetLoadCycleInformationFactory(string axisId, IReadOnlyLoadCycle loadCycle)
        {
            loadCycle.TryGetMechanicalSystemDefinition(out var mechanicalSystemDefinition);
            loadCycle.TryGetTransmission(out var transmission);
            return new LoadCycleInformationFactory(axisId, mechanicalSystemDefinition, transmission, loadCycle.GetLoadCycleData(), loadCycle.IsLoadCycleImport(), loadCycle.IsConstantLoad());
        }

        private static LoadCycleInformationFactory GetLoadCharacteristicInformationFactory(string axisId)
        {
            // All data arguments are null and both flags false, marking an axis with no mechanical
            // system or usable load cycle.
            return new LoadCycleInformationFactory(axisId, null, null, null, false, false);
        }

        public IMechanicalSystemLoadDataProviderForLinearMotors CreateForLinearMotors(string axisId, LoadDistribution loadDistribution)
        {
            var axis = _project?.GetAxis(axisId);
            var mechanicalSystemAdapter = axis?.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem();

            // Returns null unless the mechanical system exists and both its definition and its
            // transmission can be read.
            if (mechanicalSystemAdapter == null ||
                !mechanicalSystemAdapter.TryGetMechanicalSystemDefinition(out var mechanicalSystemDefinition) ||
                !mechanicalSystemAdapter.TryGetTransmission(out var transmission))
            {
                return null;
            }

            IMechanicalSystemValidator mechanicalSystemValidator = null;

            // A validator is created only for linear drive (linear motor) models; other models pass a null
            // validator.
            if (mechanicalSystemDefinition.ModelType == ModelType.LinearDrivenModel)
            {
                mechanicalSystemValidator = _mechanicalSystemValidatorFactory.Create(axisId, loadDistribution);
            }

            // A failed selector lookup is not checked; its out value is passed on.
            mechanicalSystemAdapter.TryGetSelectorValues(out var selectorValues);
            ElectricalBrakingRampData electricalBrakingRampData = null;
            // The braking ramp data stays null when the load group or motion profile is missing.
            axis?.GetLoadAdapter().GetLoadGroup()?.GetMotionProfile()?.TryRestoreElectricalBrakingRampData(out electricalBrakingRampData);

            return new MechanicalSystemLoadDataProviderForLinearMotors(_loadStageFactory, mechanicalSystemValidator, transmission, mechanicalSystemDefinition, selectorValues, electricalBrakingRampData, loadDistribution);
        }

        public MechanicalSystemForMotionProfilePrint GetMechanicalSystemForMotionProfilePrint(string axisId)
        {
            var mechanicalSystem = _project.GetAxis(axisId)?.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem();
            MechanicalSystemDefinition definition = null;
            // The default transmission survives only when there is no mechanical system. Because
            // TryGetTransmission assigns its out parameter, it replaces the default whenever it is
            // called.
            var transmission = new Transmission();

            if (mechanicalSystem != null)
            {
                mechanicalSystem.TryGetMechanicalSystemDefinition(out definition);
                mechanicalSystem.TryGetTransmission(out transmission);
            }

            return (new MechanicalSystemForMotionProfilePrint { MechanicalSystemDefinition = definition, Transmission = transmission });
        }
    }
}
