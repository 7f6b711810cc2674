/*
 * Holds one linear motor's primary operating data and gives it value equality. The values are
 * supplied once through the constructor or an object initializer, since every property has an init
 * accessor. Equals(object) screens out null, identical references and other runtime types, then
 * hands off to the typed Equals. That method walks every property and stops at the first mismatch.
 * GetHashCode folds the same properties into one int through a multiply-by-397 and XOR chain.
 */
#nullable enable
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;


namespace Shared.Motor.DomainModel.ProductDataLinear
{
    /// <summary>
    /// Class containing motor data (from ProductDataLinear).
    /// Created using Motor TableConverter.
    /// </summary>
    public class LinearMotorPrimaryOpData : EqualityComparerBase<LinearMotorPrimaryOpData>
    {
        #region Properties
        /// <summary>
        /// Coolings method of a Linear Motor.
        /// </summary>
        public Enums.CoolingMethodLinearMotor CoolingMethod { get; init; }
        /// <summary>
        /// Voltage at MLFB checkout.
        /// Was invented to handle product data calculated at wrong voltage.
        /// </summary>
        public double RefVoltage { get; init; }
        /// <summary>
        /// Synonym.
        /// </summary>
        public string Ident { get; init; }

        /// <summary>
        /// None of these numeric properties has a range or unit check here; each keeps exactly the
        /// value passed in and takes part in both Equals and GetHashCode.
        /// </summary>
        public double VoltageMin { get; init; }
        public double VoltageMax { get; init; }
        public double MaxDcLinkVoltage { get; init; }
        public double P_Rated { get; init; }
        public double F_Attr { get; init; }
        public double F_Rated { get; init; }
        public double F_Max { get; init; }
        public double F_0 { get; init; }
        public double F_0_Thermal { get; init; }
        public double V_0_Thermal { get; init; }
        public double V_at_FRated { get; init; }
        public double V_at_FMax { get; init; }
        public double V_Max { get; init; }
        public double I_Rated { get; init; }
        public double I_Max { get; init; }
        public double I_0 { get; init; }
        public double I_ShortCircuit { get; init; }
        public double Efficiency { get; init; }
        public double ThermalTimeConstant { get; init; }
        public double ThermalTimeConstantFactor { get; init; }
        /// <summary>
        /// Since 08-00
        /// </summary>
        public LinearMotorCurrentInterpolationData? CurrentInterpolationData { get; init; }
        /// <summary>
        /// For a given speed, active power vs. apparent power
        /// For cosphi=1. For a different cosphi I_Rated or I_Max has to be multiplied with correction factor and cosphi or, more precise, with F_QdzCurrent_Limitation
        /// </summary>
        public CurveData3D? DeratingCurveForce { get; init; }

        #endregion
        /// <summary>
        /// Copies each argument into the matching property without validation, so zero, negative or
        /// NaN inputs are kept as given. Although the last two parameters are non-nullable, a null
        /// argument is still stored, and the nullable properties together with the null-aware
        /// comparisons below allow for that.
        /// </summary>
        public LinearMotorPrimaryOpData(
            Enums.CoolingMethodLinearMotor coolingMethod,
            double refVoltage,
            string ident,
            double voltageMin,
            double voltageMax,
            double maxDcLinkVoltage,
            double pRated,
            double fAttr,
            double fRated,
            double fMax,
            double f0,
            double f0Thermal,
            double v0Thermal,
            double vAtFRated,
            double vAtFMax,
            double vMax,
            double iRated,
            double iMax,
            double i0,
            double iShortCircuit,
            double efficiency,
            double thermalTimeConstant,
            double thermalTimeConstantFactor, CurveData3D deratingCurveForce, LinearMotorCurrentInterpolationData currentInterpolationData)
        {
            // The order of these assignments has no effect, because no property is derived from
            // another.
            CoolingMethod = coolingMethod;
            RefVoltage = refVoltage;
            Ident = ident;
            VoltageMin = voltageMin;
            VoltageMax = voltageMax;
            MaxDcLinkVoltage = maxDcLinkVoltage;
            P_Rated = pRated;
            F_Attr = fAttr;
            F_Rated = fRated;
            F_Max = fMax;
            F_0 = f0;
            F_0_Thermal = f0Thermal;
            V_0_Thermal = v0Thermal;
            V_at_FRated = vAtFRated;
            V_at_FMax = vAtFMax;
            V_Max = vMax;
            I_Rated = iRated;
            I_Max = iMax;
            I_0 = i0;
            I_ShortCircuit = iShortCircuit;
            Efficiency = efficiency;
            ThermalTimeConstant = thermalTimeConstant;
            ThermalTimeConstantFactor = thermalTimeConstantFactor;
            DeratingCurveForce = deratingCurveForce;
            CurrentInterpolationData = currentInterpolationData;
        }

        #region Equality Implementation
        /// <summary>
        /// Compares property by property in declaration order and returns false at the first
        /// difference, so the later comparisons only run when all earlier ones matched. The
        /// parameter is not null-checked here; the call from Equals(object) rules out null first.
        /// </summary>
        protected bool Equals(LinearMotorPrimaryOpData other)
        {
    
                // The enum is compared exactly, before any floating-point comparison.
                if (CoolingMethod != other.CoolingMethod)
                {
                    return false;
                }
            
                // Floating-point properties go through Double.IsEqual instead of ==, and each
                // property below uses the same helper.
                if (!Double.IsEqual(RefVoltage, other.RefVoltage))
                {
                    return false;
                }
            
                // String == compares by content and accepts null, so two null Ident values count
                // as equal.
                if (Ident != other.Ident)
                {
                    return false;
                }
            
                if (!Double.IsEqual(VoltageMin, other.VoltageMin))
                {
                    return false;
                }
            
                if (!Double.IsEqual(VoltageMax, other.VoltageMax))
                {
                    return false;
                }
            
                if (!Double.IsEqual(MaxDcLinkVoltage, other.MaxDcLinkVoltage))
                {
                    return false;
                }
            
                if (!Double.IsEqual(P_Rated, other.P_Rated))
                {
                    return false;
                }
            
                if (!Double.IsEqual(F_Attr, other.F_Attr))
                {
                    return false;
                }
            
                if (!Double.IsEqual(F_Rated, other.F_Rated))
                {
                    return false;
                }
            
                if (!Double.IsEqual(F_Max, other.F_Max))
                {
                    return false;
                }
            
                if (!Double.IsEqual(F_0, other.F_0))
                {
                    return false;
                }
            
                if (!Double.IsEqual(F_0_Thermal, other.F_0_Thermal))
                {
                    return false;
                }
            
                if (!Double.IsEqual(V_0_Thermal, other.V_0_Thermal))
                {
                    return false;
                }
            
                if (!Double.IsEqual(V_at_FRated, other.V_at_FRated))
                {
                    return false;
                }
            
                if (!Double.IsEqual(V_at_FMax, other.V_at_FMax))
                {
                    return false;
                }
            
                if (!Double.IsEqual(V_Max, other.V_Max))
                {
                    return false;
                }
            
                if (!Double.IsEqual(I_Rated, other.I_Rated))
                {
                    return false;
                }
            
                if (!Double.IsEqual(I_Max, other.I_Max))
                {
                    return false;
                }
            
                if (!Double.IsEqual(I_0, other.I_0))
                {
                    return false;
                }
            
                if (!Double.IsEqual(I_ShortCircuit, other.I_ShortCircuit))
                {
                    return false;
                }
            
                if (!Double.IsEqual(Efficiency, other.Efficiency))
                {
                    return false;
                }
            
                if (!Double.IsEqual(ThermalTimeConstant, other.ThermalTimeConstant))
                {
                    return false;
                }
            
                if (!Double.IsEqual(ThermalTimeConstantFactor, other.ThermalTimeConstantFactor))
                {
                    return false;
                }

                // The default comparer for the nullable reference type treats two nulls as equal
                // and one null as unequal, and otherwise uses that type's own Equals.
                if (!EqualityComparer<LinearMotorCurrentInterpolationData?>.Default.Equals(CurrentInterpolationData, other.CurrentInterpolationData))
                {
                    return false;
                }

                // With two arguments, this call resolves to the static object.Equals. It is true
                // for the same reference or for two nulls, false when only one side is null, and
                // otherwise defers to the curve's Equals.
                if (!Equals(DeratingCurveForce, other.DeratingCurveForce))
                {
                    return false;
                }
            
            // Reached only when every property compared equal.
            return true;
        }
        
        /// <summary>
        /// The exact-type check keeps a derived instance from ever matching a base instance, which
        /// keeps equality symmetric.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            // The cast cannot fail, because the runtime types were just shown to be identical.
            return Equals((LinearMotorPrimaryOpData) obj);
        }

        /// <summary>
        /// Each property is mixed in the same order as in Equals, so two equal instances built from
        /// the same field values give the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            // Repeated multiplication by 397 soon exceeds int.MaxValue, and unchecked lets it wrap
            // around instead of throwing OverflowException.
            unchecked
            {
                // * binds tighter than ^, so the running hash is multiplied first and then XORed
                // with the next field. For example, with a running hash of 2 and a next field hash
                // of 5, 2*397 = 794, and 794 ^ 5 = 799.
                var hash =
                    CoolingMethod.GetHashCode() * 397 ^
                    RefVoltage.GetHashCode();
                // A null Ident contributes 0 instead of throwing.
                hash = (hash * 397) ^
                       (Ident != null ? Ident.GetHashCode() : 0);
                hash = (hash * 397) ^ VoltageMin.GetHashCode();
                hash = (hash * 397) ^ VoltageMax.GetHashCode();
                hash = (hash * 397) ^ MaxDcLinkVoltage.GetHashCode() ;
                hash = (hash * 397) ^ P_Rated.GetHashCode() ;
                hash = (hash * 397) ^ F_Attr.GetHashCode(); 
                hash = (hash * 397) ^ F_Rated.GetHashCode(); 
                hash = (hash * 397) ^ F_Max.GetHashCode(); 
                hash = (hash * 397) ^ F_0.GetHashCode(); 
                hash = (hash * 397) ^ F_0_Thermal.GetHashCode(); 
                hash = (hash * 397) ^ V_0_Thermal.GetHashCode(); 
                hash = (hash * 397) ^ V_at_FRated.GetHashCode(); 
                hash = (hash * 397) ^ V_at_FMax.GetHashCode(); 
                hash = (hash * 397) ^ V_Max.GetHashCode(); 
                hash = (hash * 397) ^ I_Rated.GetHashCode(); 
                hash = (hash * 397) ^ I_Max.GetHashCode(); 
                hash = (hash * 397) ^ I_0.GetHashCode(); 
                hash = (hash * 397) ^ I_ShortCircuit.GetHashCode(); 
                hash = (hash * 397) ^ Efficiency.GetHashCode(); 
                hash = (hash * 397) ^ ThermalTimeConstant.GetHashCode();
                hash = (hash * 397) ^ ThermalTimeConstantFactor.GetHashCode();
                // The null-conditional call yields null when the data is absent, and ?? turns that
                // into 0.
                hash = (hash * 397) ^ (CurrentInterpolationData?.GetHashCode() ?? 0);
                // A missing derating curve likewise contributes 0, so a null curve hashes the same
                // way in every instance.
                hash = (hash * 397) ^ (DeratingCurveForce != null ? DeratingCurveForce.GetHashCode() : 0);
                return hash;
            }
        }
        #endregion
    }
}
