/*
 * Helpers for electrical loads. They send validation to the IEC or UL rules by load type and
 * classify single-phase loads by pole count. They also pick the least-used phase on an infeed and
 * check cable length against IEC bounds. Others map motor efficiency classes and power units to
 * numbers. Error texts are returned as a key followed by '|' separated arguments, not as finished
 * sentences.
 */
using Cyravex.Plugin.Product.ElectricalSettings;

using System.ComponentModel.DataAnnotations;

namespace Siemens.Dalrilin.CPD.Common.Helpers
{
    public static class LoadHelpers
    {
        public static LoadStatus Validate(this ICpdElectricalLoad load)
        {
            // Dispatches on the runtime type to the Validate overload for IEC or UL loads; any
            // other load, including null, throws InvalidOperationException.
            return load switch
            {
                IElectricalLoadIec iecLoad => Validate(iecLoad),
                IElectricalLoadUl ulLoad => Validate(ulLoad),
                _ => throw new InvalidOperationException("Load not supported"),
            };
        }

        /// <summary>
        /// Check if the load type is single phase or not
        /// </summary>
        /// <param name="load">CPDLoad object.</param>
        /// <returns>
        /// <c>true</c> is the Load is connected with single phase.
        /// <c>false</c> is the Load is connected with three phases.
        /// </returns>
        public static bool IsSinglePhaseLoad(this ICpdElectricalLoad load)
        {
            ArgumentValidator.AssertNotNull(() => load);
            return IsSinglePhaseLoad(load.Pole);
        }

        public static Phase GetLeastUsedPhase(this Siemens.Dalrilin.CPD.Common.Models.InfeedBaseModel infeed, ICpdElectricalLoad load)
        {
            ArgumentValidator.AssertNotNull(() => infeed);
            ArgumentValidator.AssertNotNull(() => load);

            // Every Phase starts at zero, so a phase carrying no single-phase loads can still be
            // chosen.
            var dic = Enum.GetValues<Phase>().ToDictionary(x => x, x => 0);

            // Only single-phase loads on this infeed's load feeders are counted. Except removes
            // the given load, so it does not count against its own current phase; Except also
            // drops duplicates, so a load listed twice counts once.
            var phaseCountPairs = infeed.LoadFeederGroups.OfType<ILoadFeeder>()
                .Select(x => x.ElectricalLoad)
                .Where(a => IsSinglePhaseLoad(a))
                .Except(load.Yield())
                .GroupBy(f => f.Phase, (key, values) => new
                {
                    Phase = key,
                    Count = values.Count(),
                });

            foreach (var phasePair in phaseCountPairs)
            {
                dic[phasePair.Phase] = phasePair.Count;
            }

            // Returns the phase with the lowest count. For example, counts of 2, 0 and 1 return
            // the phase with 0. Among equal counts, the result follows the dictionary's
            // enumeration order.
            return dic.OrderBy(x => x.Value).FirstOrDefault().Key;
        }

        public static bool IsSinglePhaseLoad(this Poles pole)
        {
            // Only Poles.One and OnePlusNeutral count as single phase; every other pole value is
            // treated as multi-phase.
            return pole is Poles.One or Poles.OnePlusNeutral;
        }

        /// <summary>
        /// Loads inside the cabinet pass at any length. Outside, the length must lie between the
        /// IecConstants minimum and maximum, inclusive. Otherwise the result holds a message key
        /// with the violated bound and names selectedCableLength as the member.
        /// </summary>
        public static ValidationResult ValidateCableLength(LoadLocation location, int selectedCableLength)
        {
            var isValid = false;
            string? errorStr = null;
            if (location == LoadLocation.InsideCabinet)
            {
                isValid = true;
            }
            else
            {
                if (selectedCableLength < IecConstants.MinimumCableLength)
                {
                    errorStr = $"SelectEnterHigherValueRequest|{IecConstants.MinimumCableLength}";
                }
                else if (selectedCableLength > IecConstants.MaximumCableLength)
                {
                    errorStr = $"SelectEnterLowerValueRequest|{IecConstants.MaximumCableLength}";
                }
                else
                {
                    isValid = true;
                }
            }

            // ValidationResult.Success is null at runtime; the ! only quiets the nullable warning,
            // so callers get null for a valid length.
            return isValid is false
                ? new ValidationResult(errorStr, new[] { "selectedCableLength" })
                : ValidationResult.Success!;
        }

        /// <summary>
        /// Same rules as ValidateCableLength, but it returns a bool and passes the message through
        /// errorMessage, which stays null when the length is valid.
        /// </summary>
        public static bool IsCableLengthValid(LoadLocation location, int selectedCableLength, out string? errorMessage)
        {
            var isValid = false;
            errorMessage = null;
            if (location == LoadLocation.InsideCabinet)
            {
                isValid = true;
            }
            else
            {
                if (selectedCableLength < IecConstants.MinimumCableLength)
                {
                    errorMessage = $"SelectEnterHigherValueRequest|{IecConstants.MinimumCableLength}";
                }
                else if (selectedCableLength > IecConstants.MaximumCableLength)
                {
                    errorMessage = $"SelectEnterLowerValueRequest|{IecConstants.MaximumCableLength}";
                }
                else
                {
                    isValid = true;
                }
            }

            return isValid;
        }

        public static double GetStartingFactor(MotorEfficiencyClass efficiencyClassMotor)
        {
            // IE1 and IE2 motors get 8.0 and IE3 and IE4 get 8.5; any other class throws
            // ArgumentOutOfRangeException.
            return efficiencyClassMotor switch
            {
                MotorEfficiencyClass.Ie2 or MotorEfficiencyClass.Ie1 => 8.0,
                MotorEfficiencyClass.Ie3 or MotorEfficiencyClass.Ie4 => 8.5,
                _ => throw new ArgumentOutOfRangeException(nameof(efficiencyClassMotor)),
            };
        }

        public static string CreateOutOfRangeErrorMsg(System.Globalization.CultureInfo culture, double minCurrent, double maxCurrent)
        {
            // Both bounds are formatted with the given culture; for example, 0.5 and 10 in de-DE
            // give "SelectEnterValueBetween|0,5|10".
            return $"SelectEnterValueBetween|{minCurrent.ToString(culture)}|{maxCurrent.ToString(culture)}";
        }

        public static double GetPowerInHorsePower(this IElectricalLoadUl load)
        {
            ArgumentValidator.AssertNotNull(() => load);

            // A missing power is reported as 0 hp, not as an error.
            if (load.Power == null)
            {
                return 0;
            }

            if (load.Power.Unit == Cyravex.Shared.Units.Unit.HorsePower)
            {
                return load.Power.GetDouble(Cyravex.Shared.Units.Unit.HorsePower);
            }
            else if (load.Power.Unit == Cyravex.Shared.Units.Unit.KiloWatt
                || load.Power.Unit == Cyravex.Shared.Units.Unit.Watt)
            {
                // Both kW and W are read in watts and divided by 745.699872 W per hp; for example,
                // 7.5 kW gives 7500 / 745.699872 ≈ 10.06 hp.
                return load.Power.GetDouble(Cyravex.Shared.Units.Unit.Watt) / 745.699872;
            }

            // Units other than hp, kW and W end here with InvalidOperationException.
            throw new InvalidOperationException("Load power was not in a recognized unit,");
        }
    }
}
