/*
 * Holds a linear motor's water-cooling figures: required values for the rated coolant temperature
 * and the main cooler, and nullable values for an optional precision cooler. All values are fixed
 * at construction or through init. The public Equals checks null, identity and exact runtime type,
 * then hands off to a protected overload that compares each double through Compare.Double.IsEqual
 * instead of ==. GetHashCode feeds the same eleven members into a HashCode.
 */
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel.ProductDataLinear
{
    /// <summary>
    /// Cooling Technology classes.
    /// Note: EqualityComparer are protected to not allow direct access to it. 
    /// Should be used only inside this class. Otherwise wrong behavior when 
    /// comparing double values.
    /// </summary>
    public class LinearMotorWaterCoolingData : EqualityComparerBase<LinearMotorWaterCoolingData>
    {
        #region Constructors
        /// <summary>
        /// Stores each argument unchanged; nothing ties the nullable precision-cooler values to
        /// PrecisionCoolerAvailable, so they can be set or null whatever the flag says.
        /// </summary>
        public LinearMotorWaterCoolingData(
            bool precisionCoolerAvailable,
            double? massPrecisionCooler,
            double? widthWithPrecisionCooler,
            double? heightWithPrecisionCooler,
            double coolantTempRated,
            double maxDissipatedThermalOutputPowerCooler,
            double pressureDropPowerCooler,
            double flowRatePowerCooler,
            double? maxDissipatedThermalOutputPrecisionCooler,
            double? pressureDropPrecisionCooler,
            double? flowRatePrecisionCooler)
        {
            PrecisionCoolerAvailable = precisionCoolerAvailable;
            MassPrecisionCooler = massPrecisionCooler;
            WidthWithPrecisionCooler = widthWithPrecisionCooler;
            HeightWithPrecisionCooler = heightWithPrecisionCooler;
            CoolantTempRated = coolantTempRated;
            MaxDissipatedThermalOutputPowerCooler = maxDissipatedThermalOutputPowerCooler;
            PressureDropPowerCooler = pressureDropPowerCooler;
            FlowRatePowerCooler = flowRatePowerCooler;
            MaxDissipatedThermalOutputPrecisionCooler = maxDissipatedThermalOutputPrecisionCooler;
            PressureDropPrecisionCooler = pressureDropPrecisionCooler;
            FlowRatePrecisionCooler = flowRatePrecisionCooler;
        }
        #endregion

        #region Public Properties
        public bool PrecisionCoolerAvailable { get; init; }
        public double? MassPrecisionCooler { get; init; }
        public double? WidthWithPrecisionCooler { get; init; }
        public double? HeightWithPrecisionCooler { get; init; }
        /// <summary>
        /// These four non-nullable members cover the rated coolant temperature and the main cooler,
        /// and a value must always be supplied for each.
        /// </summary>
        public double CoolantTempRated { get; init; }
        public double MaxDissipatedThermalOutputPowerCooler { get; init; }
        public double PressureDropPowerCooler { get; init; }
        public double FlowRatePowerCooler { get; init; }
        public double? MaxDissipatedThermalOutputPrecisionCooler { get; init; }
        public double? PressureDropPrecisionCooler { get; init; }
        public double? FlowRatePrecisionCooler { get; init; }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Define 'Equals' to either record.
        /// </summary>
        /// <param name="obj">Object to check.</param>
        public override bool Equals(object? obj)
        {
            // The null test runs before the type check so that obj.GetType() below cannot throw. A
            // different runtime type, including a derived class, yields false.
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            // The cast cannot give null here because the type was checked above. Passing the typed
            // value makes overload resolution pick the protected
            // Equals(LinearMotorWaterCoolingData?) rather than calling this method again.
            return Equals(obj as LinearMotorWaterCoolingData);
        }

        // Do not define operator '=='. Use 'EqualityComparerBase' instead.
        #endregion Public Methods

        #region Protected Methods
        /// <summary>
        /// Consider this as a class. Instance compare.
        /// </summary>
        protected bool Equals(LinearMotorWaterCoolingData? other)
        {
            // Identity shortcut first, then one comparison per member in declaration order,
            // returning false at the first mismatch.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The flag is a bool, so plain != is enough; every remaining member is a double or
            // nullable double and goes through Compare.Double.IsEqual.
            if (this.PrecisionCoolerAvailable != other.PrecisionCoolerAvailable)
            {
                return false;
            }

            // Nullable values are passed as they are, so Compare.Double.IsEqual decides how two
            // nulls, or a null and a number, compare.
            if (!Compare.Double.IsEqual(this.MassPrecisionCooler, other.MassPrecisionCooler))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(this.WidthWithPrecisionCooler, other.WidthWithPrecisionCooler))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(this.HeightWithPrecisionCooler, other.HeightWithPrecisionCooler))
            {
                return false;
            }

            // The non-nullable coolant-temperature and main-cooler values start here.
            if (!Compare.Double.IsEqual(this.CoolantTempRated, other.CoolantTempRated))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(this.MaxDissipatedThermalOutputPowerCooler, other.MaxDissipatedThermalOutputPowerCooler))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(this.PressureDropPowerCooler, other.PressureDropPowerCooler))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(this.FlowRatePowerCooler, other.FlowRatePowerCooler))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(this.MaxDissipatedThermalOutputPrecisionCooler, other.MaxDissipatedThermalOutputPrecisionCooler))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(this.PressureDropPrecisionCooler, other.PressureDropPrecisionCooler))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(this.FlowRatePrecisionCooler, other.FlowRatePrecisionCooler))
            {
                return false;
            }

            // Reached only when all eleven members have passed their comparison.
            return true;
        }
        #endregion

        #region System Overrides
        /// <summary>
        /// Adds the same eleven members in the same order as the protected Equals. Eleven values
        /// exceed the eight that HashCode.Combine accepts in one call, so they are added one at a
        /// time to a HashCode instance.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash;
            hash = new();
            hash.Add(this.PrecisionCoolerAvailable);
            hash.Add(this.MassPrecisionCooler);
            hash.Add(this.WidthWithPrecisionCooler);
            hash.Add(this.HeightWithPrecisionCooler);
            hash.Add(this.CoolantTempRated);
            hash.Add(this.MaxDissipatedThermalOutputPowerCooler);
            hash.Add(this.PressureDropPowerCooler);
            hash.Add(this.FlowRatePowerCooler);
            hash.Add(this.MaxDissipatedThermalOutputPrecisionCooler);
            hash.Add(this.PressureDropPrecisionCooler);
            hash.Add(this.FlowRatePrecisionCooler);

            // ToHashCode finalizes the accumulated value; it is computed afresh on every call
            // because nothing is cached.
            return hash.ToHashCode();
        }
        #endregion System Overrides
    }
}
