/*
 * Backs the constant-load editor: it holds power, torque, speed, input type, additional motor-side
 * inertia, their units and their significances, and mirrors each edit into the shared
 * ConstantLoadController. Value and input-type edits go through InputParameterChanged, which
 * rebuilds the controller's ConstantLoadData, stores the significances, notifies and saves. Unit
 * edits repack all four units and save them, while inertia edits notify without saving.
 * LoadCycleDataChange and LoadUnits pull state back from the controller by writing backing fields
 * directly, so loading does not echo changes back. Validation errors stay hidden through HasErrors
 * until the inputs have once been complete, which _wasValid tracks.
 */
using System;
using Microsoft.Practices.Prism.Mvvm;
using Siemens.Sizer.UnitHandling.Ids;
using Desktop.Load.UI.Backend.LoadCharacteristic;
using Shared.Common.DomainModel.Commons.Enums;
using Desktop.Load.UI.Backend.LoadCycle;

namespace Desktop.Load.UI.Frontend.LoadCycle.ViewModels
{
    using System.Windows;

    using Desktop.Common.UI.Mvvm;

    using Shared.Common.DomainModel.Commons.Enums;
    using Shared.Load.DomainModel.LoadCycle.DomainObjects;

    public class ConstantLoadEditorViewModel : ValidatableBase
    {
        #region Fields
        /// <summary>
        /// All state this view model persists goes through this controller; every setter with side
        /// effects and both load methods read or write it.
        /// </summary>
        private readonly ConstantLoadController _controller;

        /// <summary>
        /// Null means the field is empty; InputParameterChanged sends null to the controller as
        /// double.NaN, and LoadCycleDataChange turns NaN back into null.
        /// </summary>
        private double? _power;
        private double? _torque;
        private double? _speed;

        private Shared.Common.DomainModel.Commons.Enums.InputType _inputType;

        private double _additionalInertiaMotorSide;

        private UnitId _powerUnit;
        private UnitId _torqueUnit;
        private UnitId _speedUnit;
        private UnitId _additionalInertiaUnit;
        /// <summary>
        /// Significances are kept per value; the power and torque getters substitute 3 unless their
        /// quantity is the selected input type.
        /// </summary>
        private byte _powerSignificance;
        private byte _torqueSignificance;
        private byte _speedSignificance;
        private byte _additionalInertiaSignificance;

        /// <summary>
        /// Was the input valid during the last guess? This is to enable the editor only if it was already reviewed once, because the validation happens during typing which is very confusing for the users.
        /// </summary>
        private bool _wasValid;

        #endregion

        #region Properties

        public UnitId AdditionalInertiaUnit
        {
            get
            {
                return this._additionalInertiaUnit;
            }

            // Each unit setter packs all four current units, not just the changed one, so the
            // controller's TableUnits is replaced as a whole before SaveTableUnits persists it.
            set
            {
                SetProperty(ref this._additionalInertiaUnit, value);
                this._controller.TableUnits = this.PackUnits();
                this._controller.SaveTableUnits();
            }
        }

        public double AdditionalInertiaMotorSide
        {
            get
            {
                return _additionalInertiaMotorSide;
            }
            // Unlike the value properties, this pushes only the inertia to the controller and
            // raises ConstantLoadDataChanged; it neither rebuilds ConstantLoadData nor calls
            // SaveMechanicalSystem.
            set
            {
                SetProperty(ref _additionalInertiaMotorSide, value);
                this._controller.AdditionalInertiaMotorSide = value;
                this._controller.ConstantLoadDataChanged();
            }
        }

        public byte AdditionalInertiaSignificance
        {
            get
            {
                return this._additionalInertiaSignificance;
            }

            set
            {
                SetProperty(ref this._additionalInertiaSignificance, value);
            }
        }

        /// <summary>
        /// The attribute names the static PowerValidation check, which reads this instance back
        /// through context.ObjectInstance.
        /// </summary>
        [System.ComponentModel.DataAnnotations.CustomValidation(typeof(ConstantLoadEditorViewModel), nameof(PowerValidation))]
        public double? Power
        {
            get
            {
                return _power;
            }
            // Every edit, including clearing the field to null, runs InputParameterChanged, so the
            // controller sees the new value at once.
            set
            {
                SetProperty(ref _power, value);
                InputParameterChanged();
            }
        }

        [System.ComponentModel.DataAnnotations.CustomValidation(typeof(ConstantLoadEditorViewModel), nameof(TorqueValidation))]
        public double? Torque
        {
            get
            {
                return _torque;
            }
            set
            {
                SetProperty(ref _torque, value);
                InputParameterChanged();
            }
        }

        [System.ComponentModel.DataAnnotations.CustomValidation(typeof(ConstantLoadEditorViewModel), nameof(SpeedValidation))]
        public double? Speed
        {
            get
            {
                return _speed;
            }
            set
            {
                SetProperty(ref _speed, value);
                InputParameterChanged();
            }
        }

        public InputType InputType
        {
            get
            {
                return _inputType;
            }
            // Changing the input type also changes which of power or torque is required and which
            // significance is used, so it is routed through InputParameterChanged like a value
            // edit.
            set
            {
                SetProperty(ref _inputType, value);
                InputParameterChanged();
            }
        }

        public UnitId PowerUnit
        {
            get
            {
                return _powerUnit;
            }
            set
            {
                SetProperty(ref _powerUnit, value);
                this._controller.TableUnits = this.PackUnits();
                this._controller.SaveTableUnits();
            }
        }

        public UnitId TorqueUnit
        {
            get
            {
                return _torqueUnit;
            }
            set
            {
                SetProperty(ref _torqueUnit, value);
                this._controller.TableUnits = this.PackUnits();
                this._controller.SaveTableUnits();
            }
        }

        public UnitId SpeedUnit
        {
            get
            {
                return _speedUnit;
            }
            set
            {
                SetProperty(ref _speedUnit, value);
                this._controller.TableUnits = this.PackUnits();
                this._controller.SaveTableUnits();
            }
        }

        public byte TorqueSignificance
        {
            // Example: with InputType Power and a stored torque significance of 5, this returns 3
            // and PackSignificances stores 3 for torque; the 5 stays in the field until
            // overwritten and comes back once InputType is Torque.
            get
            {
                if (InputType.Equals(InputType.Torque))
                {
                    return this._torqueSignificance;
                }
                else
                {
                    return 3;
                }
            }

            set
            {
                SetProperty(ref this._torqueSignificance, value);
            }
        }

        public byte SpeedSignificance
        {
            get
            {
                return this._speedSignificance;
            }

            set
            {
                SetProperty(ref this._speedSignificance, value);
            }
        }

        public byte PowerSignificance
        {
            // Mirror of TorqueSignificance: the stored value is returned only when Power is the
            // selected input type, otherwise 3.
            get
            {
                if (InputType.Equals(InputType.Power))
                {
                    return this._powerSignificance;
                }
                else
                {
                    return 3;
                }
            }

            set
            {
                SetProperty(ref this._powerSignificance, value);
            }
        }

        /// <summary>
        /// Starts Collapsed; LoadCycleDataChange makes it visible once the load has at least one
        /// segment, and nothing here collapses it again.
        /// </summary>
        public Visibility OptionalValuesVisibility { get; private set; }

        #endregion Properties

        public ConstantLoadEditorViewModel(ConstantLoadController constantLoadController)
        {
            this._controller = constantLoadController;
            this.OptionalValuesVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Errors reported by the base are masked until _wasValid is true, so a partly filled form
        /// shows none; nothing in this class sets the flag back to false.
        /// </summary>
        public override bool HasErrors
        {
            get
            {
                return base.HasErrors && _wasValid;
            }
        }

        /// <summary>
        /// Writes the backing fields rather than the unit properties, because those setters would
        /// repack and save the units four times during the load; a null table resets every unit to
        /// UnitId.None, and the four notifications afterwards refresh the bindings.
        /// </summary>
        internal void LoadUnits(ConstantLoadEditorUnits tableUnits)
        {
            if (tableUnits == null)
            {
                this._additionalInertiaUnit = UnitId.None;
                this._powerUnit = UnitId.None;
                this._torqueUnit = UnitId.None;
                this._speedUnit = UnitId.None;
            }
            else
            {
                this._additionalInertiaUnit = tableUnits.AdditionalInertiaUnit;
                this._powerUnit = tableUnits.PowerUnit;
                this._torqueUnit = tableUnits.TorqueUnit;
                this._speedUnit = tableUnits.SpeedUnit;
            }
            this.OnPropertyChanged(() => this.AdditionalInertiaUnit);
            this.OnPropertyChanged(() => this.PowerUnit);
            this.OnPropertyChanged(() => this.TorqueUnit);
            this.OnPropertyChanged(() => this.SpeedUnit);
        }

        internal void InputParameterChanged()
        {
            // Builds a fresh ConstantLoadData from the current fields on each call, with empty
            // values as NaN. Example: InputType Torque, Speed 1500 and Torque null give the
            // controller Torque NaN.
            _controller.ConstantLoadData = new ConstantLoadData
            {
                Torque = Torque ?? double.NaN,
                Power = Power ?? double.NaN,
                Speed = Speed ?? double.NaN,
                ConstantLoadInputType = InputType
            };
            _controller.TableSignificance = this.PackSignificances();

            // Before the inputs have ever been complete, a missing required pair (speed and power,
            // or speed and torque, by input type) saves the partial data and returns early,
            // skipping ConstantLoadDataChanged and Validate. Any other input type, or a complete
            // pair, sets _wasValid for good. Example: Power type with Speed 1000 and Power null
            // saves and returns; entering Power then takes the full path.
            if (!_wasValid)
            {
                switch (InputType)
                {
                    case InputType.Power:
                        if (!Speed.HasValue || !Power.HasValue)
                        {
                            _controller.SaveMechanicalSystem();
                            return;
                        }
                        break;
                    case InputType.Torque:
                        if (!Speed.HasValue || !Torque.HasValue)
                        {
                            _controller.SaveMechanicalSystem();
                            return;
                        }
                        break;
                }
                _wasValid = true;
            }
            // From here on every change notifies, saves and validates, even if a required value
            // has been cleared again, since _wasValid is not reset.
            _controller.ConstantLoadDataChanged();
            _controller.SaveMechanicalSystem();
            Validate();
        }

        /// <summary>
        /// Refreshes the editor from the controller after the load cycle changes. The
        /// null-conditional chain yields null, and so false, if any link is missing; only a load
        /// with segments reveals the optional values and turns error display on.
        /// </summary>
        internal void LoadCycleDataChange()
        {
            if (_controller.LoadCycle?.Load?.LoadSegments?.Count > 0)
            {
                OptionalValuesVisibility = Visibility.Visible;
                _wasValid = true;
            }
            OnPropertyChanged(() => OptionalValuesVisibility);

            // A missing ConstantLoadData is replaced with a default instance so the reads below
            // have something to read.
            if (_controller.ConstantLoadData == null)
            {
                _controller.ConstantLoadData = new ConstantLoadData();
            }
            
            // Fields are written directly so the property setters, and with them
            // InputParameterChanged and a save, do not run while loading; NaN from the controller
            // becomes an empty field.
            _speed = double.IsNaN(_controller.ConstantLoadData.Speed) ? null : (double?)_controller.ConstantLoadData.Speed;
            this.OnPropertyChanged(() => Speed);
            _torque = double.IsNaN(_controller.ConstantLoadData.Torque) ? null : (double?)_controller.ConstantLoadData.Torque;
            this.OnPropertyChanged(() => Torque);
            _power = double.IsNaN(_controller.ConstantLoadData.Power) ? null : (double?)_controller.ConstantLoadData.Power;
            this.OnPropertyChanged(() => Power);

            _inputType = _controller.ConstantLoadData.ConstantLoadInputType;
            this.OnPropertyChanged(() => InputType);

            // Likewise a default significance table is created if none exists, and its values are
            // copied into the fields.
            if (_controller.TableSignificance == null)
            {
                _controller.TableSignificance = new ConstantLoadEditorSignificance();
            }
            _powerSignificance = _controller.TableSignificance.PowerSignificance;
            _torqueSignificance = _controller.TableSignificance.TorqueSignificance;
            _speedSignificance = _controller.TableSignificance.SpeedSignificance;
            _additionalInertiaSignificance = _controller.TableSignificance.AdditionalInertiaSignificance;
            _additionalInertiaMotorSide = _controller.AdditionalInertiaMotorSide;
            this.OnPropertyChanged(() => AdditionalInertiaMotorSide);
        }

        /// <summary>
        /// Snapshot of the four current units for the controller's TableUnits.
        /// </summary>
        private ConstantLoadEditorUnits PackUnits()
        {
            var constantLoadUnits = new ConstantLoadEditorUnits
            {
                AdditionalInertiaUnit = AdditionalInertiaUnit,
                PowerUnit = PowerUnit,
                SpeedUnit = SpeedUnit,
                TorqueUnit = TorqueUnit
            };
            return constantLoadUnits;
        }

        /// <summary>
        /// Reads through the significance getters, so power and torque carry 3 when they are not
        /// the selected input type.
        /// </summary>
        private ConstantLoadEditorSignificance PackSignificances()
        {
            var cles = new ConstantLoadEditorSignificance
            {
                PowerSignificance = this.PowerSignificance,
                SpeedSignificance = this.SpeedSignificance,
                TorqueSignificance = this.TorqueSignificance,
                AdditionalInertiaSignificance = this.AdditionalInertiaSignificance
            };
            return cles;
        }

        /// <summary>
        /// Power is checked only when the input type is not Torque; then it must be present, not
        /// below zero and not equal to zero, both compared with the significance-aware double
        /// helpers. Example: Power -2 yields the Power message string, Power 0 the Cannot_Be_Zero
        /// one, and Power 5 passes.
        /// </summary>
        public static System.ComponentModel.DataAnnotations.ValidationResult PowerValidation(
            object obj,
            System.ComponentModel.DataAnnotations.ValidationContext context)
        {
            var instance = (ConstantLoadEditorViewModel)context.ObjectInstance;
            if (instance.InputType.Equals(InputType.Torque))
            {
                return System.ComponentModel.DataAnnotations.ValidationResult.Success;
            }

            if (!instance.Power.HasValue)
            {
                return new System.ComponentModel.DataAnnotations.ValidationResult(
                    "ID_ConstantLoad_Validation_Power_Is_Required",
                    new[] { context.MemberName });
            }

            if (Siemens.Sizer.Significance.Compare.Double.IsLower(instance.Power.Value, 0d))
            {
                return new System.ComponentModel.DataAnnotations.ValidationResult(
                    "ID_ConstantLoad_Validation_Power",
                    new[] { context.MemberName });
            }
            else
            {
                if (instance.Power.HasValue && Siemens.Sizer.Significance.Compare.Double.IsEqual(instance.Power.Value, 0d))
                {
                    return new System.ComponentModel.DataAnnotations.ValidationResult(
                        "ID_ConstantLoad_Validation_Power_Cannot_Be_Zero",
                        new[] { context.MemberName });
                }
            }
            return System.ComponentModel.DataAnnotations.ValidationResult.Success;
        }

        /// <summary>
        /// Speed is required for every input type and must not compare equal to zero; unlike power
        /// and torque, a negative speed passes.
        /// </summary>
        public static System.ComponentModel.DataAnnotations.ValidationResult SpeedValidation(
            object obj,
            System.ComponentModel.DataAnnotations.ValidationContext context)
        {
            var instance = (ConstantLoadEditorViewModel)context.ObjectInstance;
            if (!instance.Speed.HasValue)
            {
                return new System.ComponentModel.DataAnnotations.ValidationResult(
                    "ID_ConstantLoad_Validation_Speed_Is_Required",
                    new[] { context.MemberName });
            }

            if (Siemens.Sizer.Significance.Compare.Double.IsEqual(instance.Speed.Value, 0d))
            {
                return new System.ComponentModel.DataAnnotations.ValidationResult(
                    "ID_ConstantLoad_Validation_Speed_Cannot_Be_Zero",
                    new[] { context.MemberName });
            }
            return System.ComponentModel.DataAnnotations.ValidationResult.Success;
        }

        /// <summary>
        /// Mirrors PowerValidation: skipped when the input type is Power, otherwise torque is
        /// required, not negative and not zero.
        /// </summary>
        public static System.ComponentModel.DataAnnotations.ValidationResult TorqueValidation(
            object obj,
            System.ComponentModel.DataAnnotations.ValidationContext context)
        {
            var instance = (ConstantLoadEditorViewModel)context.ObjectInstance;
            if (instance.InputType.Equals(InputType.Power))
            {
                return System.ComponentModel.DataAnnotations.ValidationResult.Success;
            }

            if (!instance.Torque.HasValue)
            {
                return new System.ComponentModel.DataAnnotations.ValidationResult(
                    "ID_ConstantLoad_Validation_Torque_Is_Required",
                    new[] { context.MemberName });
            }

            if (Siemens.Sizer.Significance.Compare.Double.IsLower(instance.Torque.Value, 0d))
            {
                return new System.ComponentModel.DataAnnotations.ValidationResult(
                    "ID_ConstantLoad_Validation_Torque",
                    new[] { context.MemberName });
            }
            else
            {
                if (instance.Torque.HasValue && Siemens.Sizer.Significance.Compare.Double.IsEqual(instance.Torque.Value, 0d))
                {
                    return new System.ComponentModel.DataAnnotations.ValidationResult(
                        "ID_ConstantLoad_Validation_Torque_Cannot_Be_Zero",
                        new[] { context.MemberName });
                }
            }
            return System.ComponentModel.DataAnnotations.ValidationResult.Success;
        }
    }
}
