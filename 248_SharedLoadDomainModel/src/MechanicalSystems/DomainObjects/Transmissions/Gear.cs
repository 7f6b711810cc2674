/*
 * Builds a gear from a transmission element's parameter entries, starting from a ratio and
 * efficiency of 1 and overwriting fields whose entry names match.
 */
using System;

namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions
{
    public class Gear
    {
        public Gear(ITransmissionElement transmissionElement, int index)
        {
            this.Index = index;
            // default values
            this.GearRatio = 1;
            this.Efficiency = 1;
            // Entries are applied in order, so a repeated name such as two "GearRatio" entries
            // leaves the last value.
            foreach (var parameterEntryItem in transmissionElement.ParameterEntries)
            {
                // Null entries, entries without a value and unnamed entries are skipped; names
                // outside the switch are ignored.
                if (parameterEntryItem != null &&
                    parameterEntryItem.Value.HasValue &&
                    !string.IsNullOrEmpty(parameterEntryItem.Name))
                {
                    switch (parameterEntryItem.Name)
                    {
                        case "GearRatio":
                            GearRatio = (double)parameterEntryItem.Value;
                            break;

                        case "Eta_F":
                            Efficiency = (double)parameterEntryItem.Value;
                            break;

                        case "Inertia":
                            Inertia = (double)parameterEntryItem.Value;
                            break;

                        case "FrictionTorque":
                            FrictionTorque = (double)parameterEntryItem.Value;
                            break;
                    }
                }
            }
        }

        public int Index { get; protected set; }
        public double GearRatio { get; protected set; }
        public double Efficiency { get; protected set; }

        /// <summary>
        /// Inertia and FrictionTorque have no explicit default and stay 0 when no matching entry is
        /// found.
        /// </summary>
        public double Inertia { get; protected set; }
        public double FrictionTorque { get; protected set; }
    }
}
