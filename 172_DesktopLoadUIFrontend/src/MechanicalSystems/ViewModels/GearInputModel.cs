/*
 * Builds the editable column for one transmission element. The constructor pairs each parameter
 * definition with the element's stored entry of the same name and wraps the results as
 * GearInputParameterModel items in a BindingList. Item edits raise the list's ListChanged event,
 * and that is re-raised as a change of Parameters unless IsInternalTriggered is set. Setting
 * GearboxType to SimpleGear makes the column read-only and clears every parameter.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

using Microsoft.Practices.Prism.Mvvm;

using Shared.Common.Infrastructure.Globalization;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels
{
    public class GearInputModel : BindableBase
    {
        private string _label;

        private string _name;

        private TransmissionTypes _gearboxType;

        /// <summary>
        /// While true, ParametersOnListChanged forwards nothing, so many items can be changed
        /// without one Parameters notification per edit.
        /// </summary>
        private bool _internalTriggered;

        // Keep the index for identifying this gear input 
        public int ColumnIndex { get; }

        private readonly ISizerGlobalization _sizerGlobalization;

        private BindingList<GearInputParameterModel> _parameters;

        public string Label
        {
            get => _label;
            set => SetProperty(ref _label, value);
        }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public TransmissionTypes GearboxType
        {
            get => _gearboxType;

            set
            {
                // IsReadOnly is derived from the gearbox type, so its change is announced here.
                // This notification and UpdateParameters run even when the value did not change.
                SetProperty(ref _gearboxType, value);
                
                OnPropertyChanged(nameof(IsReadOnly));

                UpdateParameters();
            }
        }

        /// <summary>
        /// Acts only in the read-only case: each parameter's Value becomes null and IsValid becomes
        /// true, and each of these item changes passes through ParametersOnListChanged. Leaving
        /// SimpleGear restores no values.
        /// </summary>
        private void UpdateParameters()
        {
            var isReadOnly = IsReadOnly;

            foreach (var parameter in Parameters)
            {
                if (isReadOnly)
                {
                    parameter.Value = null;
                    parameter.IsValid = true;
                }
            }
        }

        [XmlIgnore]
        public bool IsReadOnly => _gearboxType == TransmissionTypes.SimpleGear;

        [XmlIgnore]
        public bool IsInternalTriggered
        {
            get => _internalTriggered;
            set => SetProperty(ref _internalTriggered, value);
        }

        public BindingList<GearInputParameterModel> Parameters
        {
            get { return _parameters; }
            set { SetProperty(ref _parameters, value); }
        }

        public GearInputModel(GearDefinition definition, ITransmissionElement transmissionElement, ISizerGlobalization globalization)
        {
            ColumnIndex = transmissionElement.Index;
            _sizerGlobalization = globalization;
            _internalTriggered = false;

            _label = (ColumnIndex + 1).ToString();
            _gearboxType = transmissionElement.GearType;
            Name = transmissionElement.Name;

            // Parameter row indices start at 3 and rise by one per definition, in definition
            // order; three definitions give rows 3, 4 and 5.
            var rowIndex = 3;;
            // Transform parameters from gear
            var parameterList = new List<GearInputParameterModel>();
            foreach (var pDef in definition.Parameters)
            {
                // Try to find a parameter value by name 
                var paramEntry = transmissionElement.ParameterEntries
                                                    .FirstOrDefault(x => x.Name.Equals(pDef.Name));
                var paramModel = new GearInputParameterModel(pDef, paramEntry, ColumnIndex, rowIndex++, _sizerGlobalization);
                parameterList.Add(paramModel);
            }

            Parameters = new BindingList<GearInputParameterModel>(parameterList);
            Parameters.ListChanged += ParametersOnListChanged;

            // Column 0 is labelled as the gear ratio near the load and every other column as near
            // the motor; this replaces the numeric label set earlier in the constructor.
            Label = _sizerGlobalization.GetTranslatedText(ColumnIndex == 0 ? "ID_GearRatio_NearLoad" : "ID_GearRatio_NearMotor", _sizerGlobalization.GetCurrentCulture(), true);
        }

        private void ParametersOnListChanged(object? sender, ListChangedEventArgs e)
        {
            if(_internalTriggered) return;

            // Item changes to a property named SignificantDigits are not forwarded; any other
            // named item change raises a change of Parameters.
            if(!e.PropertyDescriptor.Name.Equals("SignificantDigits"))
            {
                OnPropertyChanged(() => Parameters);
            }
        }
    }
}
