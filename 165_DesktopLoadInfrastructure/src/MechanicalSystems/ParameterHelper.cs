/*
 * Reshapes a parameter list and its unit map to suit the current value of a selector parameter.
 * SetParametersAccordingToTheSelector first has SetHidden rebuild both collections from the
 * definitions, then has SetReadOnly set read-only flags on the rebuilt list. The caller's
 * variables are replaced through ref, while ParameterValue objects already present are kept and
 * changed in place.
 */
using Siemens.Sizer.UnitHandling.Ids;
using System.Collections.Generic;
using System.Linq;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

namespace Desktop.Load.Infrastructure.MechanicalSystems {
    public static class ParameterHelper {
        public static void SetParametersAccordingToTheSelector(
            string selectorTypeId, string selectorId,
            ref IList<ParameterValue> currentParameters,
            ref Dictionary<string, UnitId> units,
            IList<ParameterDefinition> parameterDefinitions) {

            // SetHidden must run first, so that the read-only flags land on the parameters that
            // survive and on any newly created defaults.
            SetHidden(selectorTypeId, selectorId, ref currentParameters, ref units, parameterDefinitions);
            SetReadOnly(selectorTypeId, selectorId, ref currentParameters, parameterDefinitions);
        }

        static void SetHidden(
            string selectorTypeId, string selectorId,
            ref IList<ParameterValue> currentParameters,
            ref Dictionary<string, UnitId> units,
            IList<ParameterDefinition> parameterDefinitions) {

            // Only definitions that pass the checks below reach these new collections; parameters
            // without a definition are dropped, and with no definitions both results end up empty.
            var listParameters = new List<ParameterValue>();
            var listUnits = new Dictionary<string, UnitId>();

            if (parameterDefinitions != null) {
                foreach (var definition in parameterDefinitions) {
                    var parameter = currentParameters.FirstOrDefault(x => x.Name == definition.Name);
                    // An existing unit choice is kept; otherwise the definition's default unit is
                    // used.
                    var unitId = (units.ContainsKey(definition.Name)) ? units.FirstOrDefault(x => x.Key.Equals(definition.Name)).Value : definition.DefaultUnitId;

                    switch (definition.HiddenValue.Type) {
                        case HiddenReadOnlyType.False:
                        case HiddenReadOnlyType.True:
                            //always add the default parameters (don't remove parameter)
                            parameter ??= new ParameterValue { Value = definition.DefaultValue, SigDigit = definition.SignificantDigits, Name = definition.Name };

                            // Add throws if two definitions share a name.
                            listParameters.Add(parameter); listUnits.Add(definition.Name, unitId);
                            break;
                        case HiddenReadOnlyType.Depends:
                            if (definition.HiddenValue.Dependency.Parameter.Equals(selectorTypeId)) {
                                // The parameter stays visible unless the selector is in
                                // SelectionIds: with selectorId "A" and SelectionIds {"A"} it is
                                // dropped, and with "B" it is kept or created with its default
                                // value.
                                if (!definition.HiddenValue.Dependency.SelectionIds.Any(x => x.Equals(selectorId))) {
                                    parameter ??= new ParameterValue { Value = definition.DefaultValue, SigDigit = definition.SignificantDigits, Name = definition.Name };

                                    listParameters.Add(parameter); listUnits.Add(definition.Name, unitId);
                                }
                            }
                            else {
                                //remove the parameters which are dependent but haven't been defined yet
                                if (parameter != null) { listParameters.Add(parameter); listUnits.Add(definition.Name, unitId); }
                            }

                            break;
                    }
                }
            }

            currentParameters = listParameters; units = listUnits;
        }

        static void SetReadOnly(
            string selectorTypeId, string selectorId,
            ref IList<ParameterValue> currentParameters,
            IList<ParameterDefinition> parameterDefinitions) {

            if (parameterDefinitions == null) return;

            foreach (var definition in parameterDefinitions) {
                var parameter = currentParameters.FirstOrDefault(x => x.Name == definition.Name);
                if (parameter == null) continue;

                switch (definition.ReadOnlyValue.Type) {
                    case HiddenReadOnlyType.True:
                        parameter.IsReadOnly = true;
                        break;
                    case HiddenReadOnlyType.Depends:
                        if (definition.ReadOnlyValue.Dependency.Parameter.Equals(selectorTypeId)) {
                            // Read-only becomes true only when selectorId is listed, and false
                            // otherwise.
                            parameter.IsReadOnly = definition.ReadOnlyValue.Dependency.SelectionIds.Contains(selectorId);
                        }
                        // Definitions of type False, or Depends entries tied to another selector,
                        // leave IsReadOnly as it was rather than clearing it.
                        break;
                }
            }
        }
    }
}
