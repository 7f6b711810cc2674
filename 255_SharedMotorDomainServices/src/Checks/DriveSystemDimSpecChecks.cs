/*
 * Compares a drive-system motor's product data with the user's dimensioning specifications and
 * returns five per-criterion results in a drive-system status. Each result starts as Irrelevant. A
 * missing speed range, inverter mounting or pulse frequency spec throws ArgumentException. The
 * daisy-chain spec is needed and compared only for motors whose inverter is mounted in the control
 * cabinet. The brake check runs only when a brake is asked for.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using System;
using Enums = Shared.Motor.DomainModel.Enums;

namespace Shared.Motor.DomainServices.Checks;

public class DriveSystemDimSpecChecks : MotorCalculations.IMotorDimSpecChecks
{
    public MotorDimensioningStatusDimensioningSpecs CheckMotorAgainstDimSpecs(MotorProductData? motorProductData, MechanicalBrakeProductData? brakeProductData, MotorDimensioningSpecifications motorDimSpecs, IAxisDataForMotors axisDataForMotors)
    {
        //SpeedRange
        ValidationResult speedRange = ValidationResult.Irrelevant;
        // A null speed range is rejected outright. Any accepts every motor, and any other value
        // must equal the motor's operational speed range exactly.
        if (motorDimSpecs.SpeedRange == null)
        {
            throw new ArgumentException($"{nameof(CheckMotorAgainstDimSpecs)}: SpeedRange must not be null for drive systems");
        }
        if (motorDimSpecs.SpeedRange == Enums.SpeedRange.Any)
        {
            speedRange = ValidationResult.Ok;
        }
        else
        {
            speedRange = motorDimSpecs.SpeedRange == motorProductData.OperationalData.SpeedRange ? ValidationResult.Ok : ValidationResult.Error;
        }
        //InverterMounting
        ValidationResult operationMode = ValidationResult.Irrelevant;
        if (motorDimSpecs.InverterMounting == null)
        {
            throw new ArgumentException($"{nameof(CheckMotorAgainstDimSpecs)}: InverterMounting must not be null for drive systems");
        }
        // Inverter mounting has no wildcard, so this result is always Ok or Error and never
        // Irrelevant.
        operationMode = motorDimSpecs.InverterMounting == motorProductData.OperationalData.InverterMounting ? ValidationResult.Ok : ValidationResult.Error;

        //BrakeDatasheet
        ValidationResult brakeDatasheet = ValidationResult.Irrelevant;
        // A null or No brake requirement leaves Irrelevant. Any other requirement gives Error when
        // no brake product data was passed and Ok otherwise. The brake data's contents are not
        // compared.
        if (motorDimSpecs.BrakeRequired != null)
        {
            if (motorDimSpecs.BrakeRequired != Enums.BrakeRequired.No)
            {
                brakeDatasheet = brakeProductData is null ? ValidationResult.Error : ValidationResult.Ok; //brake required, datasheet given?
            }
        }

        //DaisyChain
        ValidationResult daisyChain = ValidationResult.Irrelevant;
        // For other mountings the daisy-chain result stays Irrelevant and a null DaisyChain spec
        // is accepted.
        if (motorProductData.OperationalData.InverterMounting == Enums.InverterMounting.ControlCabinet)
        {
            if (motorDimSpecs.DaisyChain == null)
            {
                throw new ArgumentException($"{nameof(CheckMotorAgainstDimSpecs)}: DaisyChain must not be null for drive systems");
            }

            // Maps the motor's boolean onto the enum so both sides compare as DaisyChain values.
            var daisyChainFromMotorProductData = motorProductData.OperationalData.IsDaisyChain ? Enums.DaisyChain.Yes : Enums.DaisyChain.No;
            daisyChain = motorDimSpecs.DaisyChain == daisyChainFromMotorProductData ? ValidationResult.Ok : ValidationResult.Error;
        }

        //PulseFrequency
        ValidationResult pulseFrequency = ValidationResult.Irrelevant;
        if (motorDimSpecs.PulseFrequency == null)
        {
            throw new ArgumentException($"{nameof(CheckMotorAgainstDimSpecs)}: PulseFrequency must not be null for drive systems");
        }

        // Converts the enum to a numeric frequency. A member without a numeric mapping yields null
        // and is rejected below.
        var pulseFrequencyReq = motorDimSpecs?.PulseFrequency.Value.GetPulseFrequencyFromEnum();
        if (pulseFrequencyReq == null)
        {
            throw new ArgumentException($"{nameof(CheckMotorAgainstDimSpecs)}: PulseFrequency  has a  value which is not allowed for drive systems");
        }

        // A motor with no pulse frequency leaves the result Irrelevant rather than Error.
        if (motorProductData?.OperationalData?.PulseFrequency is not null)
        {
            double? pulseFrequencyFromMotorProductData = motorProductData?.OperationalData?.PulseFrequency is not null ? motorProductData?.OperationalData?.PulseFrequency.Value.Value : null;
            // Both values are wrapped as SZDouble and compared with DoubleComparer. Only a
            // comparison result of 0 counts as a match.
            pulseFrequency = new DoubleComparer().Compare(new SZDouble((double)pulseFrequencyReq!), new SZDouble((double)pulseFrequencyFromMotorProductData!)) == 0 ? ValidationResult.Ok : ValidationResult.Error;
        }

        // Argument order matters: brake datasheet, speed range, inverter mounting (held in
        // operationMode), daisy chain, pulse frequency.
        return MotorDimensioningStatusDimensioningSpecs.CreateForDriveSystem(brakeDatasheet, speedRange, operationMode, daisyChain, pulseFrequency);
    }
}
