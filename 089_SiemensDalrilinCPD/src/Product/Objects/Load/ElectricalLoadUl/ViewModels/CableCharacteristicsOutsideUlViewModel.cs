using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Validation;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl.ViewModels
{
    /// <summary>
    /// Defines the CableCharacteristicsOutsideUlViewModel 
    /// </summary>
    public class CableCharacteristicsOutsideUlViewModel : ConfigPageViewModel
    {
        private readonly Action m_SaveAction;
        private readonly IReadOnlyDevice m_LoadDevice;

        /// <summary>Gets the <see cref="ElectricalLoad"/> model</summary>
        public ElectricalLoadUlModel ElectricalLoad { get; }

        /// <summary>Gets the <see cref="CableProperties"/> model</summary>
        public UlCablePropertiesModel CableProperties { get; }

        /// <summary>
        /// Gets or sets the expand state of cable characteristics
        /// </summary>
        public bool ExpandCableCharacteristics 
        {
            // The expand state is stored per load device in the session, so each load keeps its
            // own panel state; it starts collapsed when no key exists yet.
            get => GetBooleanSessionKey(Constants.ExpandCableCharacteristics, false, state: m_LoadDevice);
            set => SetBooleanSessionKey(Constants.ExpandCableCharacteristics, value, state: m_LoadDevice);
        }


        /// <summary>
        /// Gets the minimum air temperature that is shown in UI
        /// </summary>
        public static int MinimumTemperature { get => UlConstants.MinimumAmbientAirTemperatureOutside; }

        /// <summary>
        /// Gets the maximum air temperature that is shown in UI
        /// </summary>
        public static int MaximumTemperature { get => UlConstants.MaximumAmbientAirTemperatureOutside; }

        /// <summary>
        /// Gets the selected temperature (°C).
        /// </summary>
        [ShouldTriggerSave]
        public virtual int SelectedTemperature
        {
            // The model holds a value with unit; the UI works in whole degrees Celsius, so any
            // fraction in the stored value is dropped here.
            get => ElectricalLoad.AirTemperatureOutsideCabinet.GetInt(Unit.DegreeCentiGrade);
            set
            {
                // Writes straight into the shared load model, so the parent view model sees the
                // change without further copying.
                ElectricalLoad.AirTemperatureOutsideCabinet = ValueWithUnit.Create(value, Unit.DegreeCentiGrade);
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Gets the selected number of loaded wires in conduit or bundled together outside cabinets, e.g. P = 3 -> Wires
        /// </summary>
        [ShouldTriggerSave]
        [Range(1, 65535)]
        public int SelectedNoOfLoadedConductorsInDuct
        {
            // The wire count lives in the cable properties model; the Range attribute keeps it
            // between 1 and 65535 before a save.
            get => CableProperties.NoOfLoadedConductorsInDuct;
            set
            {
                CableProperties.NoOfLoadedConductorsInDuct = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Gets the available maximum terminal temperatures.
        /// </summary>
        public IEnumerable<UlTerminalTemperature> MaxTerminalTemperatures { get; }

        /// <summary>
        /// Gets the selected maximum terminal temperature.
        /// </summary>
        [ShouldTriggerSave]
        [OneOf(nameof(MaxTerminalTemperatures), "SelectValueRequest")]
        public UlTerminalTemperature SelectedMaxTerminalTemperature
        {
            get => CableProperties.MaximumTerminalTemperature;
            set
            {
                // Values outside MaxTerminalTemperatures fail the OneOf check with the select
                // request message.
                CableProperties.MaximumTerminalTemperature = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CableCharacteristicsOutsideUlViewModel"/> class on the parent's load model and save path.
        /// </summary>
        public CableCharacteristicsOutsideUlViewModel(ElectricalLoadUlModel electricalLoad, Action saveAction, IReadOnlyDevice loadDevice, ICpdServiceContainer services)
            : base(services?.Backend.CultureProvider.GetCurrentCulture(), services?.Backend.SessionStorage)
        {
            ElectricalLoad = electricalLoad;
            CableProperties = electricalLoad?.CableOutside as UlCablePropertiesModel;
            m_SaveAction = saveAction;
            m_LoadDevice = loadDevice;
            Initialize();
        }

        /// <inheritdoc />
        public override void Save()
        {
            // Saving goes through the action handed in by the parent, so this page never saves on
            // its own.
            m_SaveAction();
        }
    }
}
