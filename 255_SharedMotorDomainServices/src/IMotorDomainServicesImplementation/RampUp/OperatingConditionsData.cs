/*
 * Holds the operating conditions a motor dimensioning run is configured with: the dimensioning and
 * geared specifications, the portfolio selection settings, a frequency converter series id that is
 * selected or assumed, the supply system and an optional control mode. Values are set once in the
 * constructor and read through getter-only properties. Clone, Equals and GetHashCode cover the
 * same six members.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation.RampUp
{
    /// <summary>
    /// Provides all operating conditions for the motor dimensioning process.
    /// </summary>
    public class OperatingConditionsData : EqualityComparerBase<OperatingConditionsData>,
        ICloneable<OperatingConditionsData>
    {
        public OperatingConditionsData(MotorDimensioningSpecifications motorDimensioningSpecifications,
            GearedSpecificDimSpecs gearedSpecificDimSpecs, MotorPortfolioSelectionSettings motorPortfolioSelectionSettings,
            int selectedOrAssumedFreqConvSeriesId, StandardSupplySystem stdSupplySystem, ControlMode? controlMode)
        {
            // No argument is checked, so null specifications are kept and later handled by the
            // null-conditional calls in Clone.
            MotorDimensioningSpecifications = motorDimensioningSpecifications;
            GearedSpecificDimSpecs = gearedSpecificDimSpecs;
            MotorPortfolioSelectionSettings = motorPortfolioSelectionSettings;
            SelectedOrAssumedFreqConvSeriesId = selectedOrAssumedFreqConvSeriesId;
            StdSupplySystem = stdSupplySystem;
            ControlMode = controlMode;
        }

        public MotorDimensioningSpecifications MotorDimensioningSpecifications { get; }

        public GearedSpecificDimSpecs GearedSpecificDimSpecs { get; }

        public MotorPortfolioSelectionSettings MotorPortfolioSelectionSettings { get; }

        /// <summary>
        /// The id is stored and compared as given, with no range check, so zero or a negative value
        /// is treated like any other id.
        /// </summary>
        public int SelectedOrAssumedFreqConvSeriesId { get; }

        public StandardSupplySystem StdSupplySystem { get; }

        public ControlMode? ControlMode { get; }

        /// <inheritdoc />
        public OperatingConditionsData Clone()
        {
            // The two specification objects and the portfolio settings are cloned when not null.
            // The series id, supply system and control mode are passed through unchanged.
            return new OperatingConditionsData(MotorDimensioningSpecifications?.Clone(),
                GearedSpecificDimSpecs?.Clone(), MotorPortfolioSelectionSettings?.Clone(),
                SelectedOrAssumedFreqConvSeriesId,
                StdSupplySystem, ControlMode);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            if (obj is not OperatingConditionsData otherClass)
            {
                return false;
            }

            // Reference-typed members use the default comparer, so two nulls count as equal and
            // otherwise the member's own Equals decides.
            if (!EqualityComparer<MotorDimensioningSpecifications?>.Default.Equals(MotorDimensioningSpecifications,
                    otherClass.MotorDimensioningSpecifications))
            {
                return false;
            }

            if (!EqualityComparer<GearedSpecificDimSpecs?>.Default.Equals(GearedSpecificDimSpecs,
                    otherClass.GearedSpecificDimSpecs))
            {
                return false;
            }

            if (!EqualityComparer<MotorPortfolioSelectionSettings?>.Default.Equals(
                    MotorPortfolioSelectionSettings, otherClass.MotorPortfolioSelectionSettings))
            {
                return false;
            }

            if (SelectedOrAssumedFreqConvSeriesId != otherClass.SelectedOrAssumedFreqConvSeriesId)
            {
                return false;
            }

            if (StdSupplySystem != otherClass.StdSupplySystem)
            {
                return false;
            }

            // ControlMode is nullable, so two nulls compare equal and a null compared with any set
            // value is unequal.
            if (ControlMode != otherClass.ControlMode)
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Combines exactly the six members Equals compares, so equal instances get the same
            // hash.
            return HashCode.Combine(MotorDimensioningSpecifications, GearedSpecificDimSpecs,
                MotorPortfolioSelectionSettings,
                SelectedOrAssumedFreqConvSeriesId, StdSupplySystem, ControlMode);
        }
    }
}
