/*
 * Writes a complete default property set for a new mechanical system node, taking names and
 * parameters from a MechanicalSystemDefinition. SetDefaultProperties runs the steps in a fixed
 * order: base name, parameter, selector and unit values, object editor entries only when the
 * definition has an objects-editor group, radial force, load and motor inertia calculators, gears,
 * and finally the version stamp. Hidden and read-only parameters get a unit entry but no value or
 * selector entry. IsHidden uses the first selector value of another parameter, which is the same
 * default the parameter step stores.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks;
using Shared.Load.DomainModel.MechanicalSystems.Project;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MechanicalSystem;
using Shared.Load.Infrastructure.Interfaces.Persistence.MechanicalSystem;
using Shared.Load.Infrastructure.Interfaces.PropertySetters;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;

namespace Shared.Load.Infrastructure.PropertySetters
{
    public class MechanicalSystemDefaultPropertySetter : IMechanicalSystemDefaultPropertySetter
    {
        private readonly IMechanicalSystemPersistence _mechanicalSystemPersistence;
        private readonly IWriteVersionInfo _writeVersionInfo;

        public MechanicalSystemDefaultPropertySetter(
            IMechanicalSystemPersistence mechanicalSystemPersistence,
            IWriteVersionInfo writeVersionInfo)
        {
            _mechanicalSystemPersistence = mechanicalSystemPersistence;
            _writeVersionInfo = writeVersionInfo;
        }

        /// <summary>
        /// The node is created only from the device id, so each call writes the properties for that
        /// id anew.
        /// </summary>
        public void SetDefaultProperties(string deviceId, MechanicalSystemDefinition definition)
        {
            var sizerMechanicalSystem = new SizerMechanicalSystem(deviceId);

            _mechanicalSystemPersistence.SetBaseMechName(sizerMechanicalSystem, definition.Name);
            SetMechanicalParameters(sizerMechanicalSystem, definition);
            // Object editor data and units are written only for systems with an objects-editor
            // group (ModelType has no HCI member). Others get no object editor entries at all.
            if (!string.IsNullOrEmpty(definition.ObjectsEditorGroupName))
            {
                SetObjectEditor(sizerMechanicalSystem);
            }
            SetRadialForce(sizerMechanicalSystem);
            SetInertiaCalculators(sizerMechanicalSystem);
            SetGears(sizerMechanicalSystem, definition);
            // The version stamp is written after all other properties.
            _writeVersionInfo.SetCurrentSizerVersion(sizerMechanicalSystem);
        }

        private void SetObjectEditor(SizerMechanicalSystem sizerMechanicalSystem)
        {
            _mechanicalSystemPersistence.SetObjectEditorData(sizerMechanicalSystem, new List<PersistedObjectData>());
            _mechanicalSystemPersistence.SetObjectEditorUnits(sizerMechanicalSystem, new ObjectEditorUnits().ToPersisted());
        }

        /// <summary>
        /// When the definition has parameters, three maps are built from them in a single pass. The
        /// first is a unit for every parameter. The second is a first selector id for each visible
        /// parameter with selectors. The third is a value entry for each visible parameter that is
        /// not read-only.
        /// </summary>
        private void SetMechanicalParameters(
            SizerMechanicalSystem sizerMechanicalSystem,
            MechanicalSystemDefinition definition)
        {
            // With no parameter list, the three keys are still written as empty collections, so
            // readers find them present and empty.
            if (definition.Parameters == null)
            {
                _mechanicalSystemPersistence.SetParameterValues(sizerMechanicalSystem, new List<PersistedProjectParameterValue>());
                _mechanicalSystemPersistence.SetSelectorValues(sizerMechanicalSystem, new Dictionary<string, string>());
                _mechanicalSystemPersistence.SetUnitValues(sizerMechanicalSystem, new Dictionary<string, PersistedUnitId>());
                return;
            }

            var parameterValues = new List<ProjectParameterValue>();
            var selectorValues = new Dictionary<string, string>();
            var unitValues = new Dictionary<string, Siemens.Sizer.UnitHandling.Ids.UnitId>();

            // Materialised once with ToList so IsHidden can search it for every parameter without
            // running the filter again.
            var parametersWithSelectors = definition.Parameters
                .Where(x => x.SelectorValues != null && x.SelectorValues.Count > 0).ToList();

            foreach (var parDef in definition.Parameters)
            {
                // Dictionary.Add throws on a duplicate parameter name. Units are added before the
                // hidden check, so hidden and read-only parameters still get one.
                unitValues.Add(parDef.Name, parDef.DefaultUnitId);

                var isHidden = IsHidden(parDef, definition.Parameters, parametersWithSelectors);

                if (parDef.ReadOnlyValue.Type.Equals(HiddenReadOnlyType.True) || isHidden)
                {
                    continue;
                }

                // The default selection is the first entry. For example, selector values with ids
                // A and B store A under the parameter's name.
                if (parDef.SelectorValues is {Count: > 0})
                {
                    selectorValues.Add(parDef.Name, parDef.SelectorValues[0].Id);
                }

                parameterValues.Add(new ProjectParameterValue
                {
                    Name = parDef.Name,
                    Value = parDef.DefaultValue,
                    SigDigit = parDef.SignificantDigits,
                });
            }

            _mechanicalSystemPersistence.SetParameterValues(sizerMechanicalSystem,
                parameterValues.ConvertAll(x => x.ToPersisted()));
            _mechanicalSystemPersistence.SetSelectorValues(sizerMechanicalSystem,
                selectorValues);
            _mechanicalSystemPersistence.SetUnitValues(sizerMechanicalSystem,
                unitValues.ConvertValues(x => x.ToPersisted()));
        }

        /// <summary>
        /// Returns true when the parameter is always hidden. When the parameter is "Depends", it
        /// returns true only if the parameter it depends on has selector values and the first of
        /// them is listed in SelectionIds. For example, a dependency whose first selector id is X,
        /// with SelectionIds containing X, makes it hidden.
        /// </summary>
        private static bool IsHidden(ParameterDefinition parDef,
            IEnumerable<ParameterDefinition> allParameters,
            IEnumerable<ParameterDefinition> parametersWithSelectors)
        {
            if (parDef.HiddenValue.Type.Equals(HiddenReadOnlyType.True))
            {
                return true;
            }

            // A Depends parameter whose dependency has no selector values, or names no parameter
            // in the list, counts as visible.
            if (!parDef.HiddenValue.Type.Equals(HiddenReadOnlyType.Depends) || !parametersWithSelectors.Any(
                    x => x.Name.Equals(parDef.HiddenValue.Dependency.Parameter)))
            {
                return false;
            }

            // If several parameters share the name, only the first match is used.
            var filteredParameter = allParameters.FirstOrDefault(x =>
                x.Name.Equals(parDef.HiddenValue.Dependency.Parameter));

            var transmissionId = filteredParameter?.SelectorValues?.FirstOrDefault()?.Id;

            return transmissionId is not null &&
                   parDef.HiddenValue.Dependency.SelectionIds.Contains(transmissionId);
        }

        private void SetRadialForce(SizerMechanicalSystem sizerMechanicalSystem)
        {
            _mechanicalSystemPersistence.SetRadialForceData(
                sizerMechanicalSystem,
                new ExternalRadialForceData().ToPersisted());
            _mechanicalSystemPersistence.SetRadialForceUnits(
                sizerMechanicalSystem,
                new ExternalRadialForceUnits().ToPersisted());
        }

        /// <summary>
        /// The load and motor inertia calculators are written under separate keys, each with
        /// default units and an empty data list.
        /// </summary>
        private void SetInertiaCalculators(SizerMechanicalSystem sizerMechanicalSystem)
        {
            _mechanicalSystemPersistence.SetGeneralInertiaEditorUnits(
                sizerMechanicalSystem,
                "LoadInertiaCalculatorUnits",
                new GeneralInertiaEditorUnits().ToPersisted());
            _mechanicalSystemPersistence.SetGeneralInertiaEditorUnits(
                sizerMechanicalSystem,
                "MotorInertiaCalculatorUnits",
                new GeneralInertiaEditorUnits().ToPersisted());
            _mechanicalSystemPersistence.SetGeneralInertiaData(
                sizerMechanicalSystem,
                "LoadInertiaCalculatorData",
                new List<PersistedGeneralInertiaData>());
            _mechanicalSystemPersistence.SetGeneralInertiaData(
                sizerMechanicalSystem,
                "MotorInertiaCalculatorData",
                new List<PersistedGeneralInertiaData>());
        }

        /// <summary>
        /// GearPropertySetter derives the default transmission from the definition. The gear values
        /// and the gear units are both taken from that one transmission, so they describe the same
        /// gears.
        /// </summary>
        private void SetGears(SizerMechanicalSystem sizerMechanicalSystem, MechanicalSystemDefinition definition)
        {
            var transmission = GearPropertySetter.GetTransmissionDefault(definition);
            var gearParameterValues = GearPropertySetter.GetProjectGearsFromTransmission(transmission);
            var projectGearUnits = GearPropertySetter.GetProjectGearUnitsFromTransmission(transmission);

            _mechanicalSystemPersistence.SetGearValues(sizerMechanicalSystem, gearParameterValues.ConvertAll(x => x.ToPersisted()));
            _mechanicalSystemPersistence.SetGearUserUnits(sizerMechanicalSystem, projectGearUnits.ConvertAll(x => x.ToPersisted()));
        }
    }
}
