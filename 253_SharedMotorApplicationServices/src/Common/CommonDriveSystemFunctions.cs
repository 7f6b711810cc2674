using System;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.PowerCalculations;
using Shared.Motor.DomainModel.Enums;

namespace Shared.Motor.ApplicationServices.Common
{
    public static class CommonDriveSystemFunctions
    {
        /// <summary>
        /// Returns the order numbers for the frequency converter in a standardized way.
        /// </summary>
        /// <param name="inverterMounting">Determines whether the inverter is housed or a built-in control unit is used. The order numbers to be used depend on this.</param>
        /// <param name="inverterOrderNoFromInput">Order numbers used for frequency converter. For housing type = BuiltinControlUnit the inverter type provided as secondary order number.</param>
        /// <param name="configStatusMotor">The status of the motor configuration that determines the inverter order number to be configured.</param>
        /// <returns>Returns the order numbers of the frequency converters in a standardized way suitable for the configuration engine.</returns>
        /// <exception cref="ArgumentNullException">Thrown if the order number from "configStatusMotor" is null or if order number of frequency converter is null.</exception>
        public static IOrderNumbers GetInverterOrderNumbersToUse(

            InverterMounting inverterMounting,
            IOrderNumbers inverterOrderNoFromInput,
            IConfigurationStatus configStatusMotor)
        {
            var configurationConsequences = ExtractMotorConfigurationConsequences.ExtractConsequences(configStatusMotor);

            // The configuration consequences must name a frequency converter. Without one no
            // inverter order number can be formed.
            if (string.IsNullOrEmpty(configurationConsequences.FrequencyConverterOrderNumber))
            {
                throw new ArgumentNullException("Configuration consequence " +
                    ConfigurationConsequenceList.FrequencyConverter + " must not be null.");
            }

            // Hyphens are removed, so a converter number written with separators becomes one
            // continuous code.
            var inverterOrderNo = configurationConsequences.FrequencyConverterOrderNumber.Replace("-", "");

            // With a built-in control unit, the primary and secondary numbers come from the input.
            // The number from the consequences is used only as the converter number.
            if (inverterMounting == InverterMounting.MotorMounted)
            {
                if (inverterOrderNoFromInput == null)
                {
                    throw new ArgumentNullException(nameof(inverterOrderNoFromInput));
                }
                return new OrderNumbers(primaryOrderNumber: inverterOrderNoFromInput.PrimaryOrderNumber,
                                        secondaryOrderNumbers: inverterOrderNoFromInput.SecondaryOrderNumbers,
                                        baseTypeOrderNumber: inverterOrderNo);
            }

            // In the housed case the primary number comes from the consequences. Secondary numbers
            // from the input are still passed on, and input may be null.
            return new OrderNumbers(primaryOrderNumber: inverterOrderNo,
                                    secondaryOrderNumbers: inverterOrderNoFromInput?.SecondaryOrderNumbers,
                                    baseTypeOrderNumber: inverterOrderNo);
        }


        /// <summary>
        /// This method is able to check the brakign resistor for rotary and Linear Motors.
        /// </summary>
        public static DriveSystemBrakingResistorDimensioningResults CheckBrakingResistor(
            string brakingResistorId,
            string frequencyConverterId,
            RelevantData4FreqConvDeratingFactors data4DeratingFactors,
            double motorEfficiency,
            AllLoadsAtStage loadsOnMotor,
            IDriveSystemBrakingResistorDimensioning brakingResistorDimensioning)
        {
            if (brakingResistorDimensioning == null)
            {
                return null;
            }

            // Only the id "custom", compared without regard to case, marks a user-defined
            // resistor. A null id counts as not user-defined.
            var isUserDefined = brakingResistorId?.ToLower() == "custom";

            var powerCalculator = new PowerCalculator();
            var powerOnMotor = powerCalculator.CalculatePowerOnMotorWithMotorEfficiency(loadsOnMotor,
                                                                                        motorEfficiency);

            var results = brakingResistorDimensioning.GetDriveSystemBrakingResistorResults(
                brakingResistorId,
                frequencyConverterId,
                data4DeratingFactors,
                powerOnMotor,
                electricalBrakePeakPower: loadsOnMotor?.ElectricalBrakingRamp?.PeakPower * motorEfficiency,
                deltaT: loadsOnMotor?.LoadCycleAtStage?.DeltaT,
                totalDuration: loadsOnMotor?.LoadCycleAtStage?.LoadSegments?.Count * loadsOnMotor?.LoadCycleAtStage?.DeltaT,
                isUserDefined);

            return results;
        }
    }
}
