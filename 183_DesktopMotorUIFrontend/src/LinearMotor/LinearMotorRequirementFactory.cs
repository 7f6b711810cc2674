/*
 * Builds the rows of a linear motor's requirements summary from a shared requirements-information
 * object. The constructor only stores that object and the globalization service.
 * GetRequirementsData reads them on every call, so the rows reflect the state the information
 * holds at that moment. Each row pairs a text key with one or two output values and a flag taken
 * from the pending state. Values stay default-constructed unless requirements are available and no
 * error occurred.
 */
using Desktop.Motor.UI.Backend.Interfaces.Common;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Desktop.Common.UI.Frontend;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LinearMotor;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.Significance;

namespace Desktop.Motor.UI.Frontend.LinearMotor
{
    public class LinearMotorRequirementFactory
    {
        /// <summary>
        /// Key of the last row, held in a public static property rather than an inline literal like
        /// the other row keys.
        /// </summary>
        public static string CalculatedTraversingDistanceName { get; } = "ID_CalculatedTraversingDistance";

        /// <summary>
        /// Shared result holder read on every call; its Pending, ErrorOccurred and availability
        /// flags decide whether real values or defaults are shown.
        /// </summary>
        private readonly RequirementsForMotorInformation<RequirementsForLinearFeeder> _requirementsInformation;
        private readonly ISizerGlobalization _globalization;

        public LinearMotorRequirementFactory(
            RequirementsForMotorInformation<RequirementsForLinearFeeder> requirementsInformation,
            ISizerGlobalization globalization)
        {
            _requirementsInformation = requirementsInformation;
            _globalization = globalization;
        }

        /// <summary>
        /// Returns a new collection of seven rows in fixed order on each call; nothing is cached
        /// between calls.
        /// </summary>
        public IEnumerable<DetailModel> GetRequirementsData()
        {
            // Placeholder for the unused side of single-value rows: no number, default unit and
            // empty text. The same instance is shared by five rows.
            var emptyNuOutputValues = new NumericOutputValue((Siemens.Sizer.Significance.SZDouble?)null, default, string.Empty);

            // Every value starts default-constructed so the returned rows are complete even when
            // the block below is skipped.
            var effectiveForceOutputValue = new NumericOutputValue();
            var averageVelocityOutputValue = new NumericOutputValue();
            var maximumForceOutputValue = new NumericOutputValue();
            var velocityAtMaximumForceOutputValue = new NumericOutputValue();
            var maximumVelocityOutputValue = new NumericOutputValue();
            var effectivePowerOutputValue = new NumericOutputValue();
            var mechanicalHoldingBrakesUsed = new NumericOutputValue();
            var staticLoadForceOutputValue = new NumericOutputValue();
            var calculatedTraversingDistanceOutputValue = new NumericOutputValue();

            // Only the pending state sets this flag. When an error occurred or requirements are
            // unavailable, it is false while the values keep their defaults.
            var isRequirementDataEmpty = _requirementsInformation.Pending;
            InfoTooltip? maximumForceTooltip = null;
            // The property pattern also proves RequirementsForMotor is non-null, and every
            // dereference inside the block relies on that.
            if (!_requirementsInformation.Pending && !_requirementsInformation.ErrorOccurred &&
                _requirementsInformation is
                {
                    RequirementsForMotorAvailable: true, RequirementsForMotor: not null
                })
            {
                // The first argument is whether the electrical braking maximum force is above
                // zero: 0 gives false and 150 gives true. The load-cycle and electrical-braking
                // maximum forces follow, each tagged with the linear force unit group. The tooltip
                // stays null when this block is skipped.
                maximumForceTooltip = new InfoTooltip(
                    _requirementsInformation.RequirementsForMotor.ElectricalBrakingMaximumForce > 0,
                    "ID_MaximumForceeTooltipInfo",
                    _globalization,
                    new KeyValuePair<SZDouble, UnitGroupId>(
                        new SZDouble(
                            _requirementsInformation.RequirementsForMotor.LoadCycleMaximumForce),
                        UnitGroupId.LINEAR_FORCE_GROUP),
                    new KeyValuePair<SZDouble, UnitGroupId>(
                        new SZDouble(
                            _requirementsInformation.RequirementsForMotor.ElectricalBrakingMaximumForce),
                        UnitGroupId.LINEAR_FORCE_GROUP));

                effectiveForceOutputValue = new NumericOutputValue(
                    _requirementsInformation.RequirementsForMotor.EffectiveForce,
                    UnitGroupId.LINEAR_FORCE_GROUP);

                averageVelocityOutputValue = new NumericOutputValue(
                    _requirementsInformation.RequirementsForMotor.AverageVelocity,
                    UnitGroupId.LINEAR_VELOCITY_GROUP);

                maximumForceOutputValue = new NumericOutputValue(
                    _requirementsInformation.RequirementsForMotor.MaximumForce,
                    UnitGroupId.LINEAR_FORCE_GROUP);

                velocityAtMaximumForceOutputValue = new NumericOutputValue(
                    _requirementsInformation.RequirementsForMotor.VelocityAtMaximumForce,
                    UnitGroupId.LINEAR_VELOCITY_GROUP);

                maximumVelocityOutputValue = new NumericOutputValue(
                    _requirementsInformation.RequirementsForMotor.MaximumVelocity,
                    UnitGroupId.LINEAR_VELOCITY_GROUP);

                effectivePowerOutputValue = new NumericOutputValue(
                    _requirementsInformation.RequirementsForMotor.EffectivePower,
                    UnitGroupId.POWER);

                // This value is text rather than a number. It has a null value and default unit,
                // and its third argument is ID_yes or ID_no, chosen from
                // MechanicalHoldingBrakeUsed. It uses the same constructor shape as the
                // placeholder.
                mechanicalHoldingBrakesUsed = new NumericOutputValue(
                    (Siemens.Sizer.Significance.SZDouble?)null, default,
                    _requirementsInformation.RequirementsForMotor.MechanicalHoldingBrakeUsed ? "ID_yes" : "ID_no");

                staticLoadForceOutputValue = new NumericOutputValue(
                    _requirementsInformation.RequirementsForMotor.StaticLoadForce,
                    UnitGroupId.LINEAR_FORCE_GROUP);

                calculatedTraversingDistanceOutputValue = new NumericOutputValue(
                    _requirementsInformation.RequirementsForMotor.CalculatedTraversingDistance,
                    UnitGroupId.LINEAR_DISTANCE_GROUP);
            }

            // Single-value rows put their value on the first side, except the maximum-velocity
            // row, which puts it on the second. Only the maximum-force row passes two extra
            // arguments: true and the tooltip, which may be null.
            return new ObservableCollection<DetailModel>
            {
                new DetailModel("ID_EffectiveForceAndAverageVelocity", effectiveForceOutputValue,
                    averageVelocityOutputValue, isRequirementDataEmpty),
                new DetailModel("ID_MaximumForceAtVelocity", maximumForceOutputValue,
                    velocityAtMaximumForceOutputValue, isRequirementDataEmpty,
                    true, maximumForceTooltip),
                new DetailModel("ID_RequiredMaximumVelocity", emptyNuOutputValues, maximumVelocityOutputValue,
                    isRequirementDataEmpty),
                new DetailModel("ID_RequiredEffectivePower", effectivePowerOutputValue, emptyNuOutputValues,
                    isRequirementDataEmpty),
                new DetailModel("ID_ForfceOffInPause", mechanicalHoldingBrakesUsed, emptyNuOutputValues,
                    isRequirementDataEmpty),
                new DetailModel("ID_MaxStaticLoadForce", staticLoadForceOutputValue, emptyNuOutputValues,
                    isRequirementDataEmpty),
                new DetailModel(CalculatedTraversingDistanceName, calculatedTraversingDistanceOutputValue,
                    emptyNuOutputValues, isRequirementDataEmpty)
            };
        }
    }
}
