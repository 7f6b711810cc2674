/*
 * Turns the motor requirements held by a RequirementsForMotorInformation into DetailModel rows for
 * a requirements table. Each row pairs a resource key with two value slots and an attention flag.
 * GetRequirementsData first sets the flag from the pending and error state. Only when requirements
 * are available does it fill its NumericOutputValue locals from RequirementsForMotor, and
 * IsLoadCharacteristicOrConstantLoad picks which fields to read. The same switch then picks one of
 * two row layouts, so the values filled and the rows shown come from the same branch. A row with a
 * single value fills its unused slot with an empty NumericOutputValue: null, group None and an
 * empty string.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.Significance;
using UnitHandling = Siemens.Sizer.UnitHandling;

namespace Desktop.Motor.UI.Frontend
{
    /// <summary>
    /// Holds only its two injected dependencies, so every call to GetRequirementsData rebuilds the
    /// rows from the current requirements state.
    /// </summary>
    public class RotaryMotorRequirementFactory
    {
        /// <summary>
        /// Supplies the pending, error and availability flags, the load-type switch and the
        /// RequirementsForMotor values read on every call.
        /// </summary>
        private readonly RequirementsForMotorInformation<RequirementsForMotor> _requirementsInformation;
        /// <summary>
        /// Only passed on to the InfoTooltip instances built in GetRequirementsData.
        /// </summary>
        private readonly ISizerGlobalization _globalization;

        /// <summary>
        /// Stores both dependencies as given, with no null check.
        /// </summary>
        public RotaryMotorRequirementFactory(RequirementsForMotorInformation<RequirementsForMotor> requirementsInformation, ISizerGlobalization globalization)
        {
            _requirementsInformation = requirementsInformation;
            _globalization = globalization;
        }

        /// <summary>
        /// Returns seven or eight rows for a plain load profile and five rows for a load
        /// characteristic or constant load. For example, available requirements with a non-null
        /// TensionTorqueAtMotor and IsLoadCharacteristicOrConstantLoad false give eight rows; a new
        /// collection is built on each call.
        /// </summary>
        public IEnumerable<DetailModel> GetRequirementsData()
        {
            //setting these values here prevents uninitialised variable compiler log messages
            NumericOutputValue requiredEffectiveTorque = new NumericOutputValue();
            NumericOutputValue averageSpeedAtRequiredEffTorque = new NumericOutputValue();
            NumericOutputValue requiredStartingTorque = new NumericOutputValue();
            NumericOutputValue speedAtRequiredStartingTorque = new NumericOutputValue();
            NumericOutputValue maximumSpeed = new NumericOutputValue();
            NumericOutputValue requiredInertia = new NumericOutputValue();
            NumericOutputValue mechBrakeInUse = new NumericOutputValue();
            NumericOutputValue requiredStaticTorque = new NumericOutputValue();
            NumericOutputValue reqOperationPointTorque = new NumericOutputValue();
            NumericOutputValue reqOperationPointSpeed = new NumericOutputValue();
            NumericOutputValue reqEffectivePower = new NumericOutputValue();
            NumericOutputValue requiredTensionTorqueAtMotor = new NumericOutputValue();

            //calculate wheter the cell should be colored
            bool needsAttention;
            // Pending takes precedence over ErrorOccurred and only the pending state marks the
            // cells. In both the pending and error states no value is read, so each row keeps its
            // empty default.
            if (_requirementsInformation.Pending)
            {
                needsAttention = true;
            }
            else if (_requirementsInformation.ErrorOccurred)
            {
                needsAttention = false;
            }
            else
            {
                needsAttention = false;
                if (_requirementsInformation.RequirementsForMotorAvailable)
                {
                    // Plain load profile: fills the effective torque, static torque, inertia and
                    // tension values, which only the seven-or-eight-row layout shows.
                    if (!_requirementsInformation.IsLoadCharacteristicOrConstantLoad)
                    {
                        requiredEffectiveTorque = new NumericOutputValue(_requirementsInformation.RequirementsForMotor.EffectiveTorque, UnitHandling.Ids.UnitGroupId.Torque);
                        requiredStaticTorque = new NumericOutputValue(_requirementsInformation.RequirementsForMotor.MaxStaticTorque, UnitHandling.Ids.UnitGroupId.Torque);
                        averageSpeedAtRequiredEffTorque = new NumericOutputValue(_requirementsInformation.RequirementsForMotor.AverageSpeed, UnitHandling.Ids.UnitGroupId.AngularVelocity);
                        requiredStartingTorque = new NumericOutputValue(_requirementsInformation.RequirementsForMotor.MaximumTorque, UnitHandling.Ids.UnitGroupId.Torque);
                        speedAtRequiredStartingTorque = new NumericOutputValue(_requirementsInformation.RequirementsForMotor.SpeedAtMaximumTorque, UnitHandling.Ids.UnitGroupId.AngularVelocity);
                        maximumSpeed = new NumericOutputValue(_requirementsInformation.RequirementsForMotor.MaximumSpeed, UnitHandling.Ids.UnitGroupId.AngularVelocity);
                        reqEffectivePower = new NumericOutputValue(_requirementsInformation.RequirementsForMotor.EffectivePower, UnitHandling.Ids.UnitGroupId.Power);
                        // Inertia alone is given an explicit unit id, Kgcm2, in addition to its
                        // unit group.
                        requiredInertia = new NumericOutputValue(_requirementsInformation.RequirementsForMotor.MaximumInertiaOfLoad, UnitHandling.Ids.UnitGroupId.Inertia, null, UnitHandling.Ids.UnitId.Kgcm2);
                        // The brake row carries no number: a null SZDouble, group None, and the
                        // resource key from MechanicalBrakeUsed as its third argument.
                        mechBrakeInUse = new NumericOutputValue((Siemens.Sizer.Significance.SZDouble?)null, UnitHandling.Ids.UnitGroupId.None, MechanicalBrakeUsed(_requirementsInformation.RequirementsForMotor.MechanicalHoldingBrakeUsed));
                        requiredTensionTorqueAtMotor = new NumericOutputValue(_requirementsInformation.RequirementsForMotor.TensionTorqueAtMotor, UnitHandling.Ids.UnitGroupId.Torque);
                    }
                    else
                    {
                        // Load characteristic or constant load: operation point torque and speed
                        // take the place of the effective values. OperationPointPower fills the
                        // power slot, which the other branch fills from EffectivePower.
                        reqOperationPointTorque = new NumericOutputValue(_requirementsInformation.RequirementsForMotor.OperationPointTorque, UnitHandling.Ids.UnitGroupId.Torque);
                        reqOperationPointSpeed = new NumericOutputValue(_requirementsInformation.RequirementsForMotor.OperationPointSpeed, UnitHandling.Ids.UnitGroupId.AngularVelocity);
                        requiredStartingTorque = new NumericOutputValue(_requirementsInformation.RequirementsForMotor.MaximumTorque, UnitHandling.Ids.UnitGroupId.Torque);
                        speedAtRequiredStartingTorque = new NumericOutputValue(_requirementsInformation.RequirementsForMotor.SpeedAtMaximumTorque, UnitHandling.Ids.UnitGroupId.AngularVelocity);
                        maximumSpeed = new NumericOutputValue(_requirementsInformation.RequirementsForMotor.MaximumSpeed, UnitHandling.Ids.UnitGroupId.AngularVelocity);
                        reqEffectivePower = new NumericOutputValue(_requirementsInformation.RequirementsForMotor.OperationPointPower, UnitHandling.Ids.UnitGroupId.Power);
                        mechBrakeInUse = new NumericOutputValue((Siemens.Sizer.Significance.SZDouble?)null, UnitHandling.Ids.UnitGroupId.None, MechanicalBrakeUsed(_requirementsInformation.RequirementsForMotor.MechanicalHoldingBrakeUsed));
                    }
                }
            }
            // Built before the layout is chosen, but used only by the plain-load layout. It reads
            // RequirementsForMotor directly, outside the availability check. Its first argument is
            // whether ElectricalBrakeMaxTorque is positive, followed by DimensioningMaxTorque and
            // ElectricalBrakeMaxTorque as torque values.
            var tooltipOnRequiredMaximumTorque = new InfoTooltip(_requirementsInformation.RequirementsForMotor.ElectricalBrakeMaxTorque > 0, "ID_MaximumTorqueTooltipInfo", _globalization,
                new KeyValuePair<SZDouble, UnitHandling.Ids.UnitGroupId>(new SZDouble(_requirementsInformation.RequirementsForMotor.DimensioningMaxTorque), UnitHandling.Ids.UnitGroupId.Torque),
                new KeyValuePair<SZDouble, UnitHandling.Ids.UnitGroupId>(new SZDouble(_requirementsInformation.RequirementsForMotor.ElectricalBrakeMaxTorque), UnitHandling.Ids.UnitGroupId.Torque));
            // Maximum speed goes in the second slot with an empty first slot, while power,
            // inertia, brake and static torque go in the first slot with an empty second.
            if (!_requirementsInformation.IsLoadCharacteristicOrConstantLoad)
            {
                var detailModels = new ObservableCollection<DetailModel>
                {
                    new DetailModel("ID_EffectiveTorqueAndAverageSpeed", requiredEffectiveTorque, averageSpeedAtRequiredEffTorque, needsAttention),
                    new DetailModel("ID_MaximumTorqueAtSpeed", requiredStartingTorque, speedAtRequiredStartingTorque, needsAttention,
                        true, tooltipOnRequiredMaximumTorque),
                    new DetailModel("ID_RequiredMaximumSpeed", new NumericOutputValue((double?)null, UnitHandling.Ids.UnitGroupId.None, ""), maximumSpeed, needsAttention),
                    new DetailModel("ID_RequiredEffectivePower", reqEffectivePower, new NumericOutputValue((double?)null, UnitHandling.Ids.UnitGroupId.None, ""), needsAttention),
                    new DetailModel("ID_MaxLoadInertia", requiredInertia, new NumericOutputValue((double?)null, UnitHandling.Ids.UnitGroupId.None, ""), needsAttention),
                    new DetailModel("ID_MechanicalHoldingBrakeUsed", mechBrakeInUse, new NumericOutputValue((double?)null, UnitHandling.Ids.UnitGroupId.None, ""), needsAttention),
                    new DetailModel("ID_MaxStaticLoadTorque", requiredStaticTorque, new NumericOutputValue((double?)null, UnitHandling.Ids.UnitGroupId.None, ""), needsAttention)
                };
                // Appended only when TensionTorqueAtMotor is non-null, giving eight rows instead
                // of seven; if requirements were not available, the row still shows the empty
                // default.
                if (_requirementsInformation.RequirementsForMotor.TensionTorqueAtMotor != null)
                {
                    detailModels.Add(new DetailModel("Sizer_ID_TensionTorqueAtMotorShaft", requiredTensionTorqueAtMotor, new NumericOutputValue((double?)null, UnitHandling.Ids.UnitGroupId.None, ""), needsAttention));
                }

                return detailModels;
            }

            // Flag is set when either the characteristic maximum torque or the additional load
            // points maximum torque is positive. The tooltip carries each of those two torques
            // followed by its speed, in that order.
            var tooltipOnRequiredMaximumTorqueLoadCharacteristic = new InfoTooltip(_requirementsInformation.RequirementsForMotor.MaxTorqueLoadCharacteristic > 0 || _requirementsInformation.RequirementsForMotor.MaxTorqueAdditionalLoadPoints > 0,
                "ID_MaximumTorqueTooltipInfo4LoadCharacteristic", _globalization,
                new KeyValuePair<SZDouble, UnitHandling.Ids.UnitGroupId>(new SZDouble(_requirementsInformation.RequirementsForMotor.MaxTorqueLoadCharacteristic), UnitHandling.Ids.UnitGroupId.Torque),
                new KeyValuePair<SZDouble, UnitHandling.Ids.UnitGroupId>(new SZDouble(_requirementsInformation.RequirementsForMotor.SpeedAtMaxTorqueLoadCharacteristic), UnitHandling.Ids.UnitGroupId.AngularVelocity),
                new KeyValuePair<SZDouble, UnitHandling.Ids.UnitGroupId>(new SZDouble(_requirementsInformation.RequirementsForMotor.MaxTorqueAdditionalLoadPoints), UnitHandling.Ids.UnitGroupId.Torque),
                new KeyValuePair<SZDouble, UnitHandling.Ids.UnitGroupId>(new SZDouble(_requirementsInformation.RequirementsForMotor.SpeedAtMaxTorqueAdditionalLoadPoints), UnitHandling.Ids.UnitGroupId.AngularVelocity)
                );
            // Five rows; the operation point and maximum torque rows pass true as the fifth
            // argument, and the power row shows the operation point power filled above.
            return new ObservableCollection<DetailModel>
            {
                new DetailModel("ID_OperationPoint", reqOperationPointTorque, reqOperationPointSpeed, needsAttention, true),
                new DetailModel("ID_MaximumTorqueAtSpeed", requiredStartingTorque, speedAtRequiredStartingTorque, needsAttention, true, tooltipOnRequiredMaximumTorqueLoadCharacteristic),
                new DetailModel("ID_RequiredMaximumSpeed", new NumericOutputValue((double?)null, UnitHandling.Ids.UnitGroupId.None, ""), maximumSpeed, needsAttention),
                new DetailModel("ID_PowerAtOperationPoint", reqEffectivePower, new NumericOutputValue((double?)null, UnitHandling.Ids.UnitGroupId.None, ""), needsAttention),
                new DetailModel("ID_MechanicalHoldingBrakeUsed", mechBrakeInUse, new NumericOutputValue((double?)null, UnitHandling.Ids.UnitGroupId.None, ""), needsAttention)
            };
        }

        /// <summary>
        /// Maps the brake flag to a resource key, "ID_yes" for true and "ID_no" for false, not to
        /// displayed text.
        /// </summary>
        private string MechanicalBrakeUsed(bool brakeUsed)
        {
            if (!brakeUsed)
            {
                return "ID_no";
            }

            return "ID_yes";
        }
    }
}
