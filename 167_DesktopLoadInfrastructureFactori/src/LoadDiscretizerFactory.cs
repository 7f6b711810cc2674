/*
 * Chooses and builds the discretizer for one axis. Create looks the axis up in the project. If its
 * load group has a load cycle, it builds a load-cycle discretizer from the cycle's transmission,
 * definition and data. Otherwise it builds a mechanical-system discretizer from calculators made
 * by the two injected factories, plus the mechanical system's transmission and definition. That
 * path first validates transmission parameters and object editor data; when anything is missing or
 * invalid, it substitutes an empty transmission and a default-built definition. Nothing is cached,
 * so each Create call reads the project again.
 */
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.ApplicationServices;
using System.Collections.Generic;
using System.Linq;
using Shared.Load.DomainModel;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Load.DomainServices.ObjectsEditor;

namespace Desktop.Load.Infrastructure.Factories
{
    public class LoadDiscretizerFactory : ILoadDiscretizerFactory
    {
        private readonly IReadOnlyProject _project;
        private readonly IMechanicalSystemCalculatorFactory _mechanicalSystemCalculatorFactory;
        private readonly IMotionProfileCalculatorFactory _motionProfileCalculatorFactory;

        public LoadDiscretizerFactory(
            IReadOnlyProject project,
            IMechanicalSystemCalculatorFactory mechanicalSystemCalculatorFactory,
            IMotionProfileCalculatorFactory motionProfileCalculatorFactory)
        {
            _project = project;
            _mechanicalSystemCalculatorFactory = mechanicalSystemCalculatorFactory;
            _motionProfileCalculatorFactory = motionProfileCalculatorFactory;
        }

        /// <summary>
        /// Returns a load-cycle discretizer when the axis's load group carries a load cycle, and a
        /// mechanical-system discretizer in every other case, including an unknown axis id.
        /// </summary>
        public ILoadDiscretizer Create(string axisId, LoadDistribution loadDistribution)
        {
            var axis = _project.GetAxis(axisId);

            // The chain is null-propagated throughout, so a missing axis, load adapter, load group
            // or load cycle makes this false. Any of those cases goes to the mechanical-system
            // path, which can then receive a null axis.
            if (axis?.GetLoadAdapter()?.GetLoadGroup()?.GetLoadCycle() != null)
            {
                return GetCalculatorForLoadCycle(axis.GetLoadAdapter().GetLoadGroup().GetLoadCycle(), loadDistribution);
            }
            return GetCalculatorForMechanicalSystem(axis, loadDistribution);
        }


        private static Shared.Load.DomainServices.LoadCycle.LoadCycleDiscretizer GetCalculatorForLoadCycle(IReadOnlyLoadCycle loadCycle, LoadDistribution loadDistribution)
        {
            // Load cycle data is read only when the cycle supplies a definition. Without a
            // definition, both the parameter helper and the discretizer receive null data together
            // with the null definition.
            Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleData loadCycleData = null;
            GetMechanicDescriptionData(loadCycle, out var transmission, out var mechSysDefinition);
            if (mechSysDefinition != null)
            {
                loadCycleData = loadCycle?.GetLoadCycleData();
            }
            // The parameters are derived from the same data and definition handed to the
            // discretizer, so the two stay consistent.
            var parameters = Shared.Load.DomainServices.MechanicalSystems.MechanicalSystemCalculationHelper.GetParametersForLoadCycle(loadCycleData, mechSysDefinition);
            return new Shared.Load.DomainServices.LoadCycle.LoadCycleDiscretizer(transmission, loadCycleData, mechSysDefinition, parameters, loadDistribution);
        }

        private Shared.Load.DomainServices.MechanicalSystems.MechanicalSystemDiscretizer GetCalculatorForMechanicalSystem(
            Shared.Axis.Infrastructure.Adapter.Interfaces.IReadOnlyAxis axis, LoadDistribution loadDistribution)
        {
            // These stay null, and the check flag stays false, when the axis has no load group or
            // no mechanical system.
            Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions.Transmission transmission = null;
            Shared.Load.DomainModel.MechanicalSystems.DomainObjects.MechanicalSystemDefinition mechSysDefinition = null;
            var checkObjects = false;

            var mechanicalSystemAdapter = axis?.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem();
            var calcBaseMechanicalSystem = axis?.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem();

            // Both calculators are created before any validation, with a null id when the axis is
            // missing, and they are used on both return paths.
            var mechSysCalc = _mechanicalSystemCalculatorFactory.Create(axis?.Id);
            var motionProfile = _motionProfileCalculatorFactory.Create(axis?.Id, loadDistribution);

            if (calcBaseMechanicalSystem != null && mechanicalSystemAdapter != null)
            {
                // The Try results are not tested here; a failed lookup shows up as a null output
                // that the check below rejects.
                mechanicalSystemAdapter.TryGetTransmission(out transmission);
                mechanicalSystemAdapter.TryGetMechanicalSystemDefinition(out mechSysDefinition);
                mechanicalSystemAdapter.TryGetObjectEditorData(out var objectData);
                // The order matters: the definition is tested for null before
                // CheckObjectsEditorObjects, which dereferences it, and && stops at the first
                // failing test.
                checkObjects = CheckTransmissionParameters(transmission)
                               && mechSysDefinition != null
                               && CheckObjectsEditorObjects(mechSysDefinition, objectData);
            }

            // Whenever a transmission or definition is null, checkObjects is already false, so the
            // fallback discretizer always receives false. It also receives an empty transmission
            // and a definition from a fresh builder instead of the partial data.
            if (transmission == null || mechSysDefinition == null || !checkObjects)
            {
                return new Shared.Load.DomainServices.MechanicalSystems.MechanicalSystemDiscretizer(mechSysCalc, motionProfile,
                    new Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions.Transmission(),
                    new Shared.Load.DomainModel.MechanicalSystems.DomainObjects.MechanicalSystemDefinitionBuilder().Build(),
                    loadDistribution, checkObjects);
            }

            // Reached only when every check passed, so the flag is passed as a literal true.
            return new Shared.Load.DomainServices.MechanicalSystems.MechanicalSystemDiscretizer(
                mechSysCalc, motionProfile, transmission, mechSysDefinition, loadDistribution, true);
        }

        /// <summary>
        /// Both outputs are set to null first, so a null load cycle yields two nulls instead of
        /// leaving them unassigned.
        /// </summary>
        private static void GetMechanicDescriptionData(IReadOnlyLoadCycle loadCycle, out Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions.Transmission transmission,
            out Shared.Load.DomainModel.MechanicalSystems.DomainObjects.MechanicalSystemDefinition mechSysDefinition)
        {
            transmission = null;
            mechSysDefinition = null;

            loadCycle?.TryGetTransmission(out transmission);
            loadCycle?.TryGetMechanicalSystemDefinition(out mechSysDefinition);
        }

        /// <summary>
        /// Fails on a null transmission or null element list, passes an empty list, and otherwise
        /// requires every parameter entry of every element to be valid. For example, two elements
        /// where one has a single invalid entry give false.
        /// </summary>
        private static bool CheckTransmissionParameters(Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions.Transmission transmission)
        {
            if (transmission?.Elements == null)
            {
                return false;
            }

            if (transmission.Elements.Any())
            {
                return transmission.Elements.All(x => x.ParameterEntries.All(parameter => parameter.IsValid));
            }

            return true;
        }

        /// <summary>
        /// Object editor data is checked only for position-constraint (linear driven) models; a null collection
        /// passes, and one invalid object fails the whole check.
        /// </summary>
        private static bool CheckObjectsEditorObjects(Shared.Load.DomainModel.MechanicalSystems.DomainObjects.MechanicalSystemDefinition mechanicalSystemDefinition, IEnumerable<Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor.ObjectData> objectData)
        {
            // Dereferences the definition without a null check, so callers must supply a
            // definition.
            if (mechanicalSystemDefinition.ModelType == Shared.Common.DomainModel.Commons.ModelType.LinearDrivenModel)
            {
                // Written as "no object is invalid", so an empty collection also passes.
                return objectData == null || !objectData.Any(o => !o.AllValid());
            }

            return true;
        }
    }
}
