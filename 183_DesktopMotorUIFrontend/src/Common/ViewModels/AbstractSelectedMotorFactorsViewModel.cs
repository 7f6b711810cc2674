/*
 * Binds four motor factor inputs and an overload-changeable switch to a factors controller in both
 * directions. User edits pass through the property setters, which forward the raw domain value to
 * the controller. When the controller raises MotorFactorsChanged, all five values are rebuilt from
 * its current information. Initialize subscribes before initializing the controller, and
 * Deinitialize reverses both steps. The label keys switch between rotary and linear wording
 * through ForLinearMotor.
 */
using Desktop.Common.UI.Frontend;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Ids;
using System;

namespace Desktop.Motor.UI.Frontend.Common.ViewModels
{

    public abstract class AbstractSelectedMotorFactorsViewModel<TTorqueFactorService> : BindableBase, IViewModel
    {
        /// <summary>
        /// Created once per instance and used only to look up the default display unit for the
        /// default unit group id.
        /// </summary>
        private Siemens.Sizer.UnitHandling.Interfaces.IUnitGroupInfo UnitGroupInfo { get; } = Siemens.Sizer.UnitHandling.UnitGroupInfoFactory.MakeUnitGroupInfo();

        protected AbstractSelectedMotorFactorsViewModel(bool forLinearMotor = false)
        {
            ForLinearMotor = forLinearMotor;
        }

        /// <summary>
        /// Derived classes must assign this before Initialize or any setter runs, because every one
        /// of them dereferences it.
        /// </summary>
        protected IAbstractSelectedMotorFactorsController<TTorqueFactorService> FactorsController { get; set; }

        private NumericInputValue _baseLoadSpeedFactor;
        public NumericInputValue BaseLoadSpeedFactor
        {
            get { return _baseLoadSpeedFactor; }
            set
            {
                // A value without a domain value is ignored, and the field keeps its old value.
                // SetProperty returns false when the new value equals the stored one, so the
                // controller is only called on a real change.
                if (value.DomainValue != null && SetProperty(ref _baseLoadSpeedFactor, value))
                {
                    // Only the numeric domain value reaches the controller. Display unit and range
                    // stay in this view model.
                    FactorsController.SetBaseloadSpeedAndAdjustTorqueFactor(value.DomainValue.Value);
                }
            }
        }
        private NumericInputValue _baseLoadTorqueFactor;
        public NumericInputValue BaseLoadTorqueFactor
        {
            get { return _baseLoadTorqueFactor; }
            set
            {
                // Same guard as the speed factor: an empty domain value or an unchanged value
                // never reaches the controller.
                if (value.DomainValue != null && SetProperty(ref _baseLoadTorqueFactor, value))
                {
                    FactorsController.SetBaseloadTorqueFactor(value.DomainValue.Value);
                }
            }
        }
        private NumericInputValue _overloadSpeedFactor;
        public NumericInputValue OverloadSpeedFactor
        {
            get { return _overloadSpeedFactor; }
            set
            {
                // Forwarded only when a domain value is present and SetProperty reports a change.
                if (value.DomainValue != null && SetProperty(ref _overloadSpeedFactor, value))
                {
                    FactorsController.SetOverloadSpeedFactor(value.DomainValue.Value);
                }
            }
        }
        private NumericInputValue _overloadTorqueFactor;
        public NumericInputValue OverloadTorqueFactor
        {
            get { return _overloadTorqueFactor; }
            set
            {
                if (value.DomainValue!= null && SetProperty(ref _overloadTorqueFactor, value))
                {
                    FactorsController.SetOverloadTorqueFactor(value.DomainValue.Value);
                }
            }
        }
        private bool _overloadChangeable;
        public bool OverloadChangeable
        {
            get { return _overloadChangeable; }
            set
            {
                // The controller hears about the switch only when the flag actually flips.
                if (SetProperty(ref _overloadChangeable, value))
                {
                    FactorsController.SetOverloadChangeableSelector(value);
                }
            }
        }

        public void Deinitialize()
        {
            // Unsubscribing first means no change raised while the controller deinitializes can
            // rewrite these properties.
            FactorsController.MotorFactorsChanged -= OnMotorFactorsChanged;
            FactorsController.Deinitialize();
        }

        public void Initialize()
        {
            // Subscribing before the controller initializes lets a change raised during that
            // initialization already reach OnMotorFactorsChanged.
            FactorsController.MotorFactorsChanged += OnMotorFactorsChanged;
            FactorsController.Initialize();
        }

        public bool ForLinearMotor { get; }

        private void OnMotorFactorsChanged(object sender, EventArgs e)
        {
            // Without factor information there is nothing to show, so the current values stay as
            // they are.
            if (FactorsController.SelectedMotorFactorsInformation == null)
            {
                return;
            }

            // These assignments go through the public setters. Any value that SetProperty treats
            // as changed is therefore passed back to the controller as well.
            OverloadChangeable = FactorsController.OverloadChangeableSelector;
            // Each factor is built with the default unit group and a range from 0.0 to 50.0, and
            // it shows three fixed decimals; for example, a factor of 1.25 displays as 1.250.
            BaseLoadSpeedFactor = new NumericInputValue(
                FactorsController.SelectedMotorFactorsInformation.BaseloadSpeedFactor,
                UnitGroupInfo.GetDefaultUnit4Ui(default(UnitGroupId)), default(UnitGroupId),
                0.0, 50.0, isReadOnly: false, numberType: default(NumberType), fixDecimalPlaces: 3);
            BaseLoadTorqueFactor = new NumericInputValue(
                FactorsController.SelectedMotorFactorsInformation.BaseloadTorqueFactor,
                UnitGroupInfo.GetDefaultUnit4Ui(default(UnitGroupId)), default(UnitGroupId),
                0.0, 50.0, isReadOnly: false, numberType: default(NumberType), fixDecimalPlaces: 3);
            OverloadSpeedFactor = new NumericInputValue(
                FactorsController.SelectedMotorFactorsInformation.OverloadSpeedFactor,
                UnitGroupInfo.GetDefaultUnit4Ui(default(UnitGroupId)), default(UnitGroupId),
                0.0, 50.0, isReadOnly: false, numberType: default(NumberType), fixDecimalPlaces: 3);
            OverloadTorqueFactor = new NumericInputValue(
                FactorsController.SelectedMotorFactorsInformation.OverloadTorqueFactor,
                UnitGroupInfo.GetDefaultUnit4Ui(default(UnitGroupId)), default(UnitGroupId),
                0.0, 50.0, isReadOnly: false, numberType: default(NumberType), fixDecimalPlaces: 3);
        }

        /// <summary>
        /// These return text resource ids, not display text. Linear motors use velocity and force
        /// ids where rotary motors use speed and torque ids.
        /// </summary>
        public string TextBaseLoadSpeedFactor => ForLinearMotor ? "ID_BaseLoadVelocityFactor" : "ID_BaseLoadSpeedFactor";

        public string TextBaseLoadSpeedFactorTooltip => ForLinearMotor ? "ID_BaseLoadVelocityFactorTooltip" : "ID_BaseLoadSpeedFactorTooltip";

        public string TextBaseLoadTorqueFactor => ForLinearMotor ? "ID_BaseLoadForceFactor" : "ID_BaseLoadTorqueFactor";

        public string TextBaseLoadTorqueFactorTooltip => ForLinearMotor ? "ID_BaseLoadForceFactorTooltip" : "ID_BaseLoadTorqueFactorTooltip";

        public string TextOverloadSpeedFactor => ForLinearMotor ? "ID_OverloadVelocityFactor" : "ID_OverloadSpeedFactor";

        public string TextOverloadSpeedFactorTooltip => ForLinearMotor ? "ID_OverloadVelocityFactorTooltip" : "ID_OverloadSpeedFactorTooltip";

        public string TextOverloadTorqueFactor => ForLinearMotor ? "ID_OverloadForceFactor" : "ID_OverloadTorqueFactor";

        public string TextOverloadTorqueFactorTooltip => ForLinearMotor ? "ID_OverloadForceFactorTooltip" : "ID_OverloadTorqueFactorTooltip";
    }
}
