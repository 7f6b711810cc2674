using System;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CableDimensioning.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadBase
{
    /// <summary>
    /// Contains useful data related to dealing with the Load class.
    /// </summary>
    public static class LoadUlHelpers
    {
        /// <summary>
        /// Gets the load power value in Kw
        /// </summary>
        /// <param name="load">The ElectricalLoad model.</param>
        public static double GetPowerInKiloWatts(this IElectricalLoadUl load)
        {
            // Throws when load is null; a null Power gives 0 instead.
            load.AssertNotNull();

            if (load.Power == null)
            {
                return 0;
            }

            // Watt and kilowatt values are both converted to kilowatts.
            if (Equals(load.Power.Unit, Unit.KiloWatt) || Equals(load.Power.Unit, Unit.Watt))
            {
                return load.Power.GetDouble(Unit.KiloWatt);
            }

            if (Equals(load.Power.Unit, Unit.HorsePower))
            {
                // One horsepower counts as 745.699872 W, so 10 hp gives about 7.457 kW.
                return load.Power.GetDouble(Unit.HorsePower) * 745.699872 / 1000;
            }

            // Any other unit throws instead of returning a guessed value.
            throw new InvalidOperationException("Load power was not in a recognized unit,");
        }

        public static double GetPowerInWatts(this IElectricalLoadUl load)
        {
            load.AssertNotNull();

            if (load.Power == null)
            {
                return 0;
            }

            if (Equals(load.Power.Unit, Unit.KiloWatt) || Equals(load.Power.Unit, Unit.Watt))
            {
                return load.Power.GetDouble(Unit.Watt);
            }

            if (Equals(load.Power.Unit, Unit.HorsePower))
            {
                // Example: 2 hp gives 1491.399744 W.
                return load.Power.GetDouble(Unit.HorsePower) * 745.699872;
            }

            throw new InvalidOperationException("Load power was not in a recognized unit,");
        }

        public static ValueWithUnit GetCompleteCableLength(this IElectricalLoadUl load)
        {
            // Total length adds the fixed inside length to the outside length; the result is null
            // if the load, the cable or its length is missing.
            return load?.CableOutside?.Length == null ? null : load.CableOutside.Length + CableData.CABLE_LENGTH_INSIDE.As(Unit.Meter);
        }

        public static ValueWithUnit SetCompleteCableLength(this IElectricalLoadUl load, ValueWithUnit value)
        {
            if (load == null)
            {
                return null;
            }

            // Inverse of GetCompleteCableLength: the stored outside length is the value minus the
            // fixed inside length. A null CableOutside throws here.
            return load.CableOutside.Length = value - CableData.CABLE_LENGTH_INSIDE.As(Unit.Meter);
        }

        /// <summary>
        /// Checks if a selected rated power is withing the static soft starter range.
        /// </summary>
        /// <param name="ratedPower">The rated power to check, in S.I kw</param>
        public static bool IsSoftStarterPowerValid(double ratedPower)
        {
            // Both bounds are inclusive.
            return ratedPower >= Constants.RatedPowerMinUl && ratedPower <= Constants.RatedPowerMaxUl;
        }

        /// <summary>
        /// Checks if a selected rated current is withing the static soft starter range.
        /// </summary>
        /// <param name="ratedCurrent">The rated current to check, in S.I</param>
        public static bool IsSoftStarterCurrentValid(double ratedCurrent)
        {
            // Both bounds are inclusive; the lower bound is the UL constant but the upper bound is
            // not UL-specific.
            return ratedCurrent >= Constants.RatedCurrentMinUl && ratedCurrent <= Constants.RatedCurrentMax;
        }

        public static double GetElectricalLoadCurrent(ICpdElectricalLoad electricalLoad)
        {
            electricalLoad.AssertNotNull();

            if (electricalLoad is ElectricalLoadIecModel electricalLoadIec)
            {
                return electricalLoadIec.Current.AsDouble();
            }

            // Any load that is not an IEC model is cast to the UL interface, so other load kinds
            // throw.
            return ((IElectricalLoadUl)electricalLoad).CurrentFla.AsDouble();
        }
    }
}
