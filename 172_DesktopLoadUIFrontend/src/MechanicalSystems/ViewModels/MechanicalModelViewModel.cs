/*
 * Builds the bindable list of parameter groups for a mechanical system, along with its image and a
 * flag for the mandatory-field legend. Initialize subscribes to the configuration controller's
 * MechanicalDataChanged event and runs the same rebuild that every later change triggers.
 * Deinitialize undoes the subscription and deinitializes the controller. Each rebuild reads
 * definitions, values and units from the controller, builds input models and groups the visible
 * ones. It then inserts, replaces or patches groups in place, so existing items survive when their
 * parameter names are unchanged. A command writes a chosen possible value into its target
 * parameter after unit conversion and saves it through the controller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Load.UI.Backend.MechanicalSystems;
using Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels;
using System.Linq;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateGeneralInertia;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateObjectData;
using System.Windows.Input;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels
{
    public class MechanicalModelViewModel : BindableBase, IViewModel
    {
        private readonly ConfigurationController _configurationController;
        /// <summary>
        /// Created by factories rather than injected; these two are used only by
        /// OnWritePossibleValue to convert a possible value into the default unit of the target's
        /// unit group.
        /// </summary>
        private readonly IUnitConverter _unitConverter = UnitConverterFactory.MakeUnitConverter();
        private readonly IUnitGroupInfo _unitGroupInfo = UnitGroupInfoFactory.MakeUnitGroupInfo();
        private string _image;
        private readonly ISizerGlobalization _sizerGlobalization;
        private readonly ISS_CalculateGeneralInertia _calculateGeneralInertiaService;
        private readonly ISizerPluginPopUpService _popupService;
        private readonly IMechanicalSystem _mechanicalSystemAdapter;
        private readonly ISS_CalculateObjectData _calculateObjectDataService;
        /// <summary>
        /// Assigned once in the constructor; later rebuilds change its items in place rather than
        /// replacing the list.
        /// </summary>
        private BindingList<MechanicalDataUIModel> _parameterGroups;
        public BindingList<MechanicalDataUIModel> ParameterGroups
        {
            get { return _parameterGroups; }
            set { SetProperty(ref _parameterGroups, value); }
        }
        public string Image
        {
            get { return _image; }
            set { SetProperty(ref _image, value); }
        }
        public ICommand WritePossibleValueCommand { get; set; }

        /// <summary>
        /// Recomputed at the end of every rebuild; it is true when any listed group holds an input
        /// whose definition is not optional.
        /// </summary>
        public bool ShouldShowMandatoryLegend { get; set; }

        public MechanicalModelViewModel(ConfigurationController configurationController, IMechanicalSystem mechanicalSystemAdapter, ISizerGlobalization globalization, ISizerPluginPopUpService popupService, ISS_CalculateObjectData calculateObjectDataService, ISS_CalculateGeneralInertia calculateGeneralInertiaService)
        {
            _sizerGlobalization = globalization;
            _mechanicalSystemAdapter = mechanicalSystemAdapter;
            _configurationController = configurationController;
            _calculateGeneralInertiaService = calculateGeneralInertiaService;
            _calculateObjectDataService = calculateObjectDataService;
            _popupService = popupService;
            // Starts empty, so the first rebuild inserts every visible group.
            ParameterGroups = new BindingList<MechanicalDataUIModel>();
            // The handler takes object and ignores any argument that is not a
            // PossibleParameterValue.
            WritePossibleValueCommand = new DelegateCommand<object>(OnWritePossibleValue);
            ShouldShowMandatoryLegend = false;
        }


        public void Initialize()
        {
            // The controller is initialized before its image and data are read, and the first
            // rebuild is run directly because the subscription only catches later changes.
            _configurationController.Initialize();
            _configurationController.MechanicalDataChanged += OnParametersHaveChanged;
            Image = _configurationController.GetImage();
            HandleMechanicalDataChange();
        }

        private void OnParametersHaveChanged(object sender, EventArgs e)
        {
            HandleMechanicalDataChange();
        }

        private void HandleMechanicalDataChange()
        {
            var mechanicalDefinitions = _configurationController.GetDefinition();
            var mechanicalData = _configurationController.GetMechanicalData();
            var units = _configurationController.GetUnitData();
            // If any of the three sources is null, the rebuild is skipped and the current groups
            // stay as they are.
            if (mechanicalDefinitions == null || mechanicalData == null || units == null)
                return;
            var inputs = CreateInputs(mechanicalDefinitions, mechanicalData, units);
            // Groups come in first-appearance order of visible inputs; for example, visible inputs
            // in groups A, B, A, C yield A, B, C.
            var parameterGroups = inputs.Where(ShouldDisplay).Select(x => x.Definition.Group).Distinct();
            // Slot where a new group is inserted; it advances once per visited group. Entries
            // whose keys are not visited in this pass are left untouched.
            int index = 0;
            foreach (var group in parameterGroups)
            {
                // Filters the full input list by group, so hidden inputs of a visible group are
                // included here.
                var groupInputs = inputs.Where(g => g.Definition.Group.Equals(group)).ToList();

                // A fresh model is built for every group on each rebuild, even when it is only
                // used as a source of values to copy.
                var newGroup = new MechanicalDataUIModel(group, groupInputs, _configurationController, _popupService, _mechanicalSystemAdapter, _sizerGlobalization, _calculateObjectDataService);
                var parameterGroup = ParameterGroups.FirstOrDefault(p => p.Key.Equals(group));
                if (parameterGroup == null)
                {
                    ParameterGroups.Insert(index, newGroup);
                }
                else
                {
                    // Comparison is by position: old [Mass, Radius] against new [Mass, Length] is
                    // a change, and so is any difference in count. A reordering therefore also
                    // counts as a change. The index lookup only runs when the counts match.
                    bool groupInputsChanged = !parameterGroup.Inputs.Count.Equals(newGroup.Inputs.Count)
                                              || parameterGroup.Inputs.Where((_, i) => !_.Definition.Name.Equals(newGroup.Inputs[i].Definition.Name)).Any();
                    if (groupInputsChanged)
                    {
                        // Replacing the item raises a BindingList change for that slot; the old
                        // group is deinitialized and the replacement is initialized below and
                        // advances the insertion position.
                        parameterGroup.Deinitialize();
                        ParameterGroups[ParameterGroups.IndexOf(parameterGroup)] = newGroup;
                    }
                    else
                    {
                        // Names are unchanged, so the existing group keeps its objects and
                        // receives the new values. The new model is dropped without being
                        // initialized.
                        UpdateInputs(parameterGroup.Inputs, newGroup.Inputs);
                        index++;
                        continue;
                    }
                }
                // Initialize is called only on a newGroup that was inserted or replaced a group.
                newGroup.Initialize();
                index++;
            }
            // Compares with == false, so an input with a null Definition or a null IsOptional does
            // not count as mandatory.
            ShouldShowMandatoryLegend = ParameterGroups.Any(g => g.Inputs.Any(i => i.Definition?.IsOptional == false));
        }

        private bool ShouldDisplay(MechanicalDataInputModel model)
        {
            // An input is hidden when its HiddenValue type is True or ReadOnlyNecessary; a null
            // Definition or HiddenValue counts as visible.
            return !(model.Definition?.HiddenValue?.Type == HiddenReadOnlyType.True) && !(model.Definition?.HiddenValue?.Type == HiddenReadOnlyType.ReadOnlyNecessary);
        }

        /// <summary>
        /// Results follow the order of definition.Parameters. A parameter is skipped unless it has
        /// both a matching definition from GetParameterDefinitionsWithDependencies and a value of
        /// the same name. That matching definition, not the one in definition.Parameters, goes into
        /// the model. A missing unit falls back to UnitId.none.
        /// </summary>
        private List<MechanicalDataInputModel> CreateInputs(MechanicalSystemDefinition definition,
            IList<ParameterValue> mechanicalData, IDictionary<string, UnitId> units)
        {
            var result = new List<MechanicalDataInputModel>();
            var allParameters = _configurationController.GetParameterDefinitionsWithDependencies();
            foreach (ParameterDefinition parameter in definition.Parameters)
            {
                var customDefinition = allParameters.FirstOrDefault(x => x.Name == parameter.Name);
                var data = mechanicalData.FirstOrDefault(x => x.Name.Equals(parameter.Name));
                if (customDefinition != null && data != null)
                {
                    result.Add(new MechanicalDataInputModel(_configurationController,
                        customDefinition,
                        data,
                        units.ContainsKey(parameter.Name) ? units[parameter.Name] : UnitId.none,
                                         _sizerGlobalization,
                        _calculateGeneralInertiaService,
                        _popupService));
                }
            }
            return result;
        }

        /// <summary>
        /// Requires newInputs to be at least as long as existingInputs; the caller only comes here
        /// after the count and name check. Apart from the tooltip, a property is assigned only when
        /// it differs, so setters run only for real changes.
        /// </summary>
        private void UpdateInputs(IList<MechanicalDataInputModel> existingInputs, IList<MechanicalDataInputModel> newInputs)
        {
            for (int i = 0; i < existingInputs.Count; i++)
            {
                existingInputs[i].ToolTipDescription = newInputs[i].ToolTipDescription;
                if (!existingInputs[i].Parameter.Equals(newInputs[i].Parameter))
                {
                    existingInputs[i].Parameter = newInputs[i].Parameter;
                }
                if (!existingInputs[i].UserUnitId.Equals(newInputs[i].UserUnitId))
                {
                    existingInputs[i].UserUnitId = newInputs[i].UserUnitId;
                }
                if (!existingInputs[i].IsEnabled.Equals(newInputs[i].IsEnabled))
                {
                    existingInputs[i].IsEnabled = newInputs[i].IsEnabled;
                }
                // Selector entries are copied by position; extra entries are removed or appended
                // so the list takes the new length.
                if (!existingInputs[i].SelectorValues.SequenceEqual(newInputs[i].SelectorValues))
                {
                    // Example: old [a, b, c] and new [x, b] remove c, then set slot 0 to x and
                    // slot 1 to b, giving [x, b].
                    while (existingInputs[i].SelectorValues.Count > newInputs[i].SelectorValues.Count)
                    {
                        existingInputs[i].SelectorValues.RemoveAt(existingInputs[i].SelectorValues.Count - 1);
                    }
                    for (int j = 0; j < newInputs[i].SelectorValues.Count; j++)
                    {
                        if (j < existingInputs[i].SelectorValues.Count)
                            existingInputs[i].SelectorValues[j] = newInputs[i].SelectorValues[j];
                        else
                            existingInputs[i].SelectorValues.Add(newInputs[i].SelectorValues[j]);
                    }
                }
            }
        }
        public void Deinitialize()
        {
            // Unsubscribes first so that later data changes no longer rebuild the groups, then
            // deinitializes the controller.
            _configurationController.MechanicalDataChanged -= OnParametersHaveChanged;
            _configurationController.Deinitialize();
        }

        private void OnWritePossibleValue(object parameter)
        {
            // A null or wrongly typed command argument makes the handler return without doing
            // anything.
            var valueToWrite = parameter as PossibleParameterValue;

            if (valueToWrite is null)
            {
                return;
            }

            // The target value is read from a fresh GetMechanicalData call, and the first entry
            // with a matching name is used.
            ParameterValue parameterToWriteValue = _configurationController.GetMechanicalData().Where(v => v.Name == valueToWrite.TargetParameter).FirstOrDefault();

            if (parameterToWriteValue is null)
            {
                return;
            }

            // Looked up by definition name across all visible groups; only the first match is
            // used. A target whose parameter is hidden or an output has no input here, and
            // nothing is written.
            MechanicalDataInputModel valueToUpdate =
                _parameterGroups
                    .SelectMany(paramGroup => paramGroup.Inputs, (paramGroup, input) => new { paramGroup, input }) // For each required parameter group get it's inputs.
                    .Where(a => a.input.Definition.Name.Equals(valueToWrite.TargetParameter))
                    .Select(a => a.input)
                    .FirstOrDefault();

            if (valueToUpdate is null)
            {
                return;
            }

            // The conversion below changes the clone's Value and UnitId rather than those of the
            // command argument.
            var clone = valueToWrite.Clone();

            UnitId newValueUnitId = valueToUpdate.UserUnitId;
            // The default unit is taken from the target definition's unit group, not from the
            // user's chosen unit.
            UnitId defaultUnit = _unitGroupInfo.GetDefaultUnit4Tech(valueToUpdate.Definition.UnitGroupId);

            // For example, if the clone holds 1500 in millimetres and the default unit is metres,
            // the converter gives 1.5.
            double convertedTargetParameterValue = _unitConverter.Convert((double)clone.Value, clone.UnitId, defaultUnit);

            clone.Value = convertedTargetParameterValue;
            // After this step the number is expressed in the default unit while UnitId carries the
            // input's user unit, and both are passed to UpdateWithPossibleValue.
            clone.UnitId = newValueUnitId;

            parameterToWriteValue.UpdateWithPossibleValue(clone);

            // The object updated in place is the one returned by GetMechanicalData, and the same
            // object is handed to the controller to save.
            _configurationController.SaveMechanicalDataInput(parameterToWriteValue);
        }
    }
}
