/*
 * Extension helpers convert between a load's outside cable length and its complete length, which
 * adds a fixed inside length, and check whether a voltage supports power sockets.
 */
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD;
using Siemens.Dalrilin.CableDimensioning.Common;
using System;

namespace Siemens.Dalrilin.CPD.Common
{
    public static class LoadIecHelpers
    {
        public static ValueWithUnit? GetCompleteCableLength(this IElectricalLoadIec load)
        {
            if (load?.CableOutside?.Length == null)
            {
                return null;
            }
            return load.CableOutside.Length + CableData.CABLE_LENGTH_INSIDE.As(Unit.Meter);
        }

        public static ValueWithUnit? SetCompleteCableLength(this Models.ElectricalLoadIecModel load, ValueWithUnit? value)
        {
            if (load != null && value != null)
            {
                // Stores only the outside part by subtracting the inside length, so
                // GetCompleteCableLength reads the same value back. The stored result is also
                // returned.
                return load.CableOutside.Length = value - CableData.CABLE_LENGTH_INSIDE.As(Unit.Meter);
            }
            return null;
        }

        public static bool IsPowerSocketSupported(Voltage? voltage)
        {
            if (voltage == null)
                return false;

            // Only a maximum of exactly 400 passes.
            return voltage.Maximum.AsDouble().Equals(400);
        }
    }
}
