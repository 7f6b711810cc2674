using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Double = Siemens.Sizer.Significance.Compare.Double;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.Enums.AlienMotor;

namespace Shared.Motor.DomainServices.AlienMotor
{
    /// <summary>
    /// Class to check if the input data of the alien motor is valid or not
    /// </summary>
    public class AlienMotorInputDataChecker
    {
        /// <summary>
        /// Technology of the alien motor
        /// </summary>
        public Technology MotorTechnology { get; }

        /// <summary>
        /// Product data of the alien motor
        /// </summary>
        public AlienMotorProductData ProductData { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="motorTechnology">AlienMotor technology</param>
        /// <param name="productData">Product data of alien motor</param>
        public AlienMotorInputDataChecker(Technology motorTechnology, AlienMotorProductData productData)
        {
            // Unknown technology is rejected because AreAllInputValuesValid picks the rotary or
            // linear checks from it, and neither set applies to it.
            if(motorTechnology == Technology.UNKNOWN)
            {
                throw new InvalidOperationException();
            }

            MotorTechnology = motorTechnology;
            ProductData = productData ?? throw new ArgumentNullException(nameof(productData));
        }

        /// <summary>
        /// A null on either side passes, so a check only runs once both values are entered.
        /// Equality passes: with rated 5.0 and max 5.0 the result is true, so the max may be
        /// equal to the value or greater than it.
        /// </summary>
        private static bool IsMaxGreaterThanValue(double? value, double? max)
        {
            return
                value == null ||
                max == null ||
                Double.IsGreaterOrEqual(max.Value, value.Value, 7);
        }

        /// <summary>
        /// Determines if all input values of product data are valid
        /// </summary>
        /// <returns>True if ok else false</returns>
        public bool AreAllInputValuesValid()
        {
            // Check Order Number
            if(!IsValidOrderNumber().isOk)
            {
                // The order number is checked first and the first failing group returns at once,
                // so the result never tells which limit was wrong.
                return false;
            }

            // Check Max Values of device data
            if(!IsMaxCurrentValid())
            {
                return false;
            }

            // Check Max Values of device data
            if(MotorTechnology.IsRotaryTechnology())
            {
                // Rotary motors are checked for torque, speed, pole count and minimum pulse
                // frequency. All other technologies are checked for force and velocity, so those
                // rotary fields are never looked at for them.
                if(!IsMaxTorqueValid())
                    return false;
                if(!IsMaxSpeedValid())
                    return false;

                // Check PoleCount
                if(!IsPoleCountValid())
                    return false;
                if(!IsMinPulseFrequencyValid())
                    return false;
            }
            else
            {
                if(!IsMaxForceValid())
                    return false;
                if(!IsMaxVelocityValid())
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the Torque max. value is according to conditions:
        ///     RatedTorque less than or equal to MaxTorque
        ///     StaticTorque less than or equal to MaxTorque
        ///     RatedTorque greater than zero
        ///     StaticTorque greater than zero
        ///     MaxTorque greater than zero
        /// </summary>
        /// <returns>True if Ok else false</returns>
        public bool IsMaxTorqueValid()
        {
            SZDouble? ratedTorque = ProductData.GeneralData.RatedTorque;
            SZDouble? staticTorque = ProductData.GeneralData.StaticTorque;
            SZDouble? maxTorque = ProductData.GeneralData.MaxTorque;

            // Check ratedTorque <= maxTorque
            if(!IsMaxGreaterThanValue(ratedTorque?.Value, maxTorque?.Value))
            {
                return false;
            }

            // Check staticTorque <= maxTorque
            if(!IsMaxGreaterThanValue(staticTorque?.Value, maxTorque?.Value))
            {
                return false;
            }

            // The ratio checks run before the sign checks, so a zero or negative max is rejected
            // here even when every other field is null.
            if(ratedTorque != null && !Double.IsGreater(ratedTorque.Value, 0.0d))
            {
                return false;
            }

            if(staticTorque != null && !Double.IsGreater(staticTorque.Value, 0.0d))
            {
                return false;
            }

            if(maxTorque != null && !Double.IsGreater(maxTorque.Value, 0.0d))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the Force max. value is according to conditions:
        ///     RatedForce less than or equal to MaxForce
        ///     ThermalStaticForce less than or equal to MaxForce
        ///     RatedForce greater than zero
        ///     ThermalStaticForce greater than zero
        ///     MaxForce greater than zero
        /// </summary>
        /// <returns>True if Ok else false</returns>
        public bool IsMaxForceValid()
        {
            SZDouble? ratedForce = ProductData.GeneralData.RatedForce;
            SZDouble? thermalStaticForce = ProductData.GeneralData.ThermalStaticForce;
            SZDouble? maxForce = ProductData.GeneralData.MaxForce;

            // Check ratedForce <= maxForce
            if(!IsMaxGreaterThanValue(ratedForce?.Value, maxForce?.Value))
            {
                return false;
            }

            // Check thermalStaticForce <= maxForce
            if(!IsMaxGreaterThanValue(thermalStaticForce?.Value, maxForce?.Value))
            {
                return false;
            }

            if(ratedForce != null && !Double.IsGreater(ratedForce.Value, 0.0d))
            {
                return false;
            }

            if(thermalStaticForce != null && !Double.IsGreater(thermalStaticForce.Value, 0.0d))
            {
                return false;
            }

            if(maxForce != null && !Double.IsGreater(maxForce.Value, 0.0d))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the speed max. value is according to conditions:
        ///     RatedSpeed less than or equal to MaxSpeed
        ///     RatedSpeed greater than Zero
        ///     MaxSpeed greater than Zero
        /// </summary>
        /// <returns>True if valid else false</returns>
        public bool IsMaxSpeedValid()
        {
            // Check max. speed <= max
            SZDouble? ratedSpeed = ProductData.GeneralData.RatedSpeed;
            SZDouble? maxSpeed = ProductData.GeneralData.MaxSpeed;

            if(!IsMaxGreaterThanValue(ratedSpeed?.Value, maxSpeed?.Value))
            {
                return false;
            }

            if(ratedSpeed != null && !Double.IsGreater(ratedSpeed.Value, 0.0d))
            {
                return false;
            }

            // The last check is folded into the return, and a null max speed passes just like the
            // null fields above.
            return maxSpeed == null || Double.IsGreater(maxSpeed.Value, 0.0d);
        }

        /// <summary>
        /// Checks if the velocity max. value is according to conditions:
        ///     VelocityAtFrated less than or equal to MaxVelocity
        ///     VelocityAtFmax less than or equal to MaxVelocity
        ///     velocityAtFrated greater Zero
        ///     VelocityAtFmax greater Zero
        ///     MaxVelocity greater Zero
        /// </summary>
        /// <returns></returns>
        public bool IsMaxVelocityValid()
        {
            SZDouble? velocityAtFrated = ProductData.GeneralData.VelocityAtFrated;
            SZDouble? velocityAtFmax = ProductData.GeneralData.VelocityAtFmax;
            SZDouble? maxVelocity = ProductData.GeneralData.MaxVelocity;

            if(!IsMaxGreaterThanValue(velocityAtFrated?.Value, maxVelocity?.Value))
            {
                return false;
            }

            if(!IsMaxGreaterThanValue(velocityAtFmax?.Value, maxVelocity?.Value))
            {
                return false;
            }

            if(velocityAtFrated != null && !Double.IsGreater(velocityAtFrated.Value, 0.0d))
            {
                return false;
            }

            if(velocityAtFmax != null && !Double.IsGreater(velocityAtFmax.Value, 0.0d))
            {
                return false;
            }

            if(maxVelocity != null && !Double.IsGreater(maxVelocity.Value, 0.0d))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the current max. value is according to conditions:
        ///     RatedCurrent less than or equal to MaxCurrent
        ///     StallCurrent less than or equal to MaxCurrent
        ///     RatedCurrent greater Zero
        ///     StallCurrent greater Zero
        ///     MaxCurrent greater Zero
        /// </summary>
        /// <returns>True if valid else false</returns>
        public bool IsMaxCurrentValid()
        {
            SZDouble? ratedCurrent = ProductData.GeneralData.RatedCurrent;
            SZDouble? stallCurrent = ProductData.GeneralData.StallCurrent;
            SZDouble? maxCurrent = ProductData.GeneralData.MaxCurrent;

            // Check ratedCurrent <= maxCurrent
            if(!IsMaxGreaterThanValue(ratedCurrent?.Value, maxCurrent?.Value))
            {
                return false;
            }

            // Check stallCurrent <= maxCurrent
            if(!IsMaxGreaterThanValue(stallCurrent?.Value, maxCurrent?.Value))
            {
                return false;
            }

            if(ratedCurrent != null && !Double.IsGreater(ratedCurrent.Value, 0.0d))
            {
                return false;
            }

            if(stallCurrent != null && !Double.IsGreater(stallCurrent.Value, 0.0d))
            {
                return false;
            }

            if(maxCurrent != null && !Double.IsGreater(maxCurrent.Value, 0.0d))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the PoleCount is valid. If PoleCount is null then True, else checks if it is an Even number and greater than or equal to 2
        /// </summary>
        /// <returns>True if correct else false</returns>
        public bool IsPoleCountValid()
        {
            // Pole count is kept as a double, so it is truncated to int before the even test. For
            // example, 4.5 passes as 4.
            double? poleCount = ProductData.OutputPulseFrequencyData.PoleCount?.Value;

            // If PoleCount is null then No Check
            if(poleCount == null)
            {
                return true;
            }

            // Checks if PoleCount is a number greater than or equal to 2
            if(!Double.IsGreaterOrEqual(poleCount.Value, 2))
            {
                return false;
            }

            // Checks if PoleCount is even number
            if(((int)poleCount.Value % 2) != 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the MinimumPulseFrequency is valid. If is null then true else checks if it is greater or equal 1000
        /// </summary>
        /// <returns>True if correct else false</returns>
        public bool IsMinPulseFrequencyValid()
        {
            double? minimumPulseFrequency = ProductData.OutputPulseFrequencyData.MinimumPulseFrequency?.Value;

            // If minimumPulseFrequency is null then No Check
            if(minimumPulseFrequency == null)
            {
                return true;
            }

            // Checks if minimumPulseFrequency is greater or equal 1000
            return Double.IsGreaterOrEqual(minimumPulseFrequency.Value, 1000);
        }

        /// <summary>
        /// Checks if the order number is a valid Siemens order number.
        /// </summary>
        /// <returns></returns>
        public (bool isOk, string invalidMLFB, List<string> invalidShortOptions, List<string> invalidELines) IsValidOrderNumber()
        {
            // Check for empty and null
            if(string.IsNullOrEmpty(ProductData.OrderData.OrderNumber))
            {
                // Empty or whitespace-only numbers fail for every motor. The pattern checks below
                // run only for Siemens motors.
                return (false, string.Empty, null, null);
            }

            // Check for spaces
            if(string.IsNullOrEmpty(ProductData.OrderData.OrderNumber.Trim()))
            {
                return (false, string.Empty, null, null);
            }

            // A null IsSiemens is treated like true here, so the number is still pattern-checked.
            // Only an explicit false skips the check.
            if(ProductData.OrderData.IsSiemens == false)
            {
                return (true, string.Empty, null, null);
            }

            var originalOrderNumber = ProductData.OrderData.OrderNumber;

            if(string.IsNullOrEmpty(originalOrderNumber))
            {
                return (false, string.Empty, null, null);
            }

            var orderNumber = originalOrderNumber;

            List<string> eLines = new List<string>();

            if(originalOrderNumber.Contains('{'))
            {
                // Everything before the first '{' is the article number with its short options,
                // and each later piece becomes an E-line. For example, "1AB2345-6CD78-Z {X1} {Y2}"
                // gives "1AB2345-6CD78-Z" plus "{X1}" and "{Y2}".
                orderNumber = originalOrderNumber.Split('{').FirstOrDefault()?.TrimEnd(' ');

                var optionsArray = originalOrderNumber.Split('{').ToList();
                optionsArray.RemoveAt(0);

                if(optionsArray.Count > 0)
                {
                    foreach(var tempOption in optionsArray)
                    {
                        eLines.Add(("{" + tempOption).TrimEnd(' '));
                    }
                }
            }

            // -Z leads to strict checking of the short options
            bool mustHaveShortOptions = orderNumber?.Contains("-Z") ?? false;

            var operations = new OrderNumberOperations(orderNumber);
            var purelyOrderNumber = operations.GetOrderNumber();

            var shortOptions = operations.GetShortOptions().ToList();

            var isValidOrderForm = CheckPureOrderNumber(purelyOrderNumber);

            // All three checks always run, even when an earlier one fails, so every invalid part
            // can be reported in one result.
            var (shortOptionsOk, invalidShortOptions) = CheckShortOptions(shortOptions, mustHaveShortOptions);

            var (isValidELines, invalidELines) = CheckELines(eLines);

            // On success each list comes back as null, not empty. On failure invalidMLFB holds the
            // stripped article number.
            return (
                isOk: isValidOrderForm && shortOptionsOk && isValidELines,
                invalidMLFB: isValidOrderForm ? string.Empty : purelyOrderNumber,
                invalidShortOptions: shortOptionsOk ? null : invalidShortOptions,
                invalidELines: isValidELines ? null : invalidELines
                );
        }

        private static (bool isOk, List<string> invalidELines) CheckELines(List<string> eLines)
        {
            List<string> result = new List<string>();

            foreach(var eLine in eLines)
            {
                // Line must contain ShortOption enclosed with '}'
                if(eLine.Last() != '}')
                {
                    // E-lines not ending in '}' are collected, and any such line makes the
                    // order number fail.
                    result.Add(eLine);
                }
            }

            return (result.Count == 0, result);
        }

        private static (bool, List<string> invalidShortOptions) CheckShortOptions(List<string> shortOptions, bool shortOptionsExpected)
        {
            // If no options are there but very much needed then return false
            if(shortOptionsExpected && shortOptions.Count == 0)
            {
                // With "-Z" and no short options the list returned is that empty list, and the
                // caller passes it on as invalidShortOptions.
                return (false, shortOptions);
            }

            // If no short options then nothing to check
            // Return true

            List<string> result = new List<string>();

            foreach(var shortOption in shortOptions)
            {
                if(!CheckShortOption(shortOption))
                {
                    result.Add(shortOption);
                }
            }

            return new(result.Count == 0, result);
        }

        private static bool CheckShortOption(string shortOption)
        {
            List<string> validShortOptions = new List<string>()
            {
                "ANA", "ANN"
            };

            // A short option must be exactly one letter followed by one digit, for example "A1".
            return IsMatch(validShortOptions, shortOption);
        }

        private static bool CheckPureOrderNumber(string orderNumber)
        {
            var validOrderNumbers = new List<string>()
            {
                "NAANNNN", "NAANNNNNAANN", "NAANNNN-NAANN", "NAANNNNNAANNNAAN", "NAANNNN-NAANN-NAAN"
            };

            // In these patterns 'N' means one digit and 'A' means one uppercase letter, and the
            // match is anchored at both ends. For example, "NAANNNN" matches "1AB2345", and
            // hyphens must sit exactly where the pattern has them.
            return IsMatch(validOrderNumbers, orderNumber);
        }

        private static bool IsMatch(List<string> patterns, string input)
        {
            foreach(var pattern in patterns)
            {
                // A new Regex is built for each pattern on every call. The expanded pattern has no
                // other regex metacharacters.
                var regex = new Regex(ExpandRegEx(pattern));
                if(regex.IsMatch(input))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Expands patterns to Regular Expression format. Pattern must not be null
        /// </summary>
        /// <param name="pattern">Pattern to be converted. Must not be null</param>
        /// <returns>Expanded pattern</returns>
        public static string ExpandRegEx(string pattern)
        {
            if(string.IsNullOrEmpty(pattern))
            {
                // An empty pattern expands to an empty regex, which would match any input, so
                // IsMatch must never be given one.
                return string.Empty;
            }

            // N is replaced before A, and the order matters: the class "[A-Z]" has no 'N', but
            // "[0-9]" holds no letters either, so both orders give the same result for these
            // patterns.
            return "^" + pattern.Replace("N", "[0-9]").Replace("A", "[A-Z]") + "$";
        }
    }
}
