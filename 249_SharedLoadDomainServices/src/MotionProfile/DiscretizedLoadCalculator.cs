using System;
using System.Collections.Generic;
using Shared.Base.GuidPool;
using Shared.Load.DomainModel;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainServices.MechanicalSystems;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Motor.DomainServices.Interfaces.Transmission;
using Shared.Load.DomainServices.LoadCycle;

namespace Shared.Load.DomainServices.MotionProfile
{
    /// <summary>
    /// Create a definition of a system made up of mechanical
    /// elements and their transmission mechanism attached to it, for example
    /// Cam system or belt with pulley, that represents a Load.
    /// </summary>
    public class DiscretizedLoadCalculator
    {
        public static CalculateDiscretizeLoadResult CalculateDiscretizedLoad(
            LoadCycleData loadCycle, 
            Transmission transmission,
            MechanicalSystemDefinition mechSysDefinition,
            IList<ParameterValue> parameterValues,
            LoadDistribution loadDistribution,
            IProgress<int> progress)
        {
            return CalculateDiscretizedLoad(
                loadCycle,
                transmission,
                mechSysDefinition,
                parameterValues,
                loadDistribution,
                new ValueTuple<double?, double?>(null, null),
                null,
                progress);
        }

        /// <param name="motorParameters">For calculations in the motor shaft the parameters NumberOfPoles and Horsepower for the selected motor are
        /// specified here in order to correctly calculate sinusoidal current when pulse movement is chosen.
        /// </param>
        public static CalculateDiscretizeLoadResult CalculateDiscretizedLoad(
            LoadCycleData loadCycle,
            Transmission transmission,
            MechanicalSystemDefinition mechSysDefinition,
            IList<ParameterValue> parameterValues,
            LoadDistribution loadDistribution,
            (double? NumberOfPoles, double? Horsepower) motorParameters)
        {
            return CalculateDiscretizedLoad(
                loadCycle,
                transmission,
                mechSysDefinition,
                parameterValues,
                loadDistribution,
                motorParameters,
                null,
                null);
        }
        
        public static CalculateDiscretizeLoadResult CalculateDiscretizedLoad(
            LoadCycleData loadCycle,
            Transmission transmission,
            MechanicalSystemDefinition mechSysDefinition,
            IList<ParameterValue> parameterValues,
            LoadDistribution loadDistribution,
            (double? NumberOfPoles, double? Horsepower) motorParameters,
            double? deltaT)
        {
            return CalculateDiscretizedLoad(
                loadCycle,
                transmission,
                mechSysDefinition,
                parameterValues,
                loadDistribution,
                motorParameters,
                deltaT,
                null);
        }

        /// <param name="motorParameters">For calculations in the motor shaft the parameters NumberOfPoles and Horsepower for the selected motor are
        /// specified here in order to correctly calculate sinusoidal current when pulse movement is chosen.
        /// </param>
        /// <param name="deltaT">timestep in calculation. If null the default value is used.
        /// </param>
        public static CalculateDiscretizeLoadResult CalculateDiscretizedLoad(
            LoadCycleData loadCycle,
            Transmission transmission,
            MechanicalSystemDefinition mechSysDefinition,
            IList<ParameterValue> parameterValues,
            LoadDistribution loadDistribution,
            (double? NumberOfPoles, double? Horsepower) motorParameters,
            double? deltaT,
            IProgress<int> progress)
        {
            // An invalid or null cycle returns a result with IsValid left at its default, not an
            // exception.
            var discRes = new CalculateDiscretizeLoadResult();
            if (loadCycle != null && loadCycle.Load.IsValid)
            {
                // The cycle is cloned first so that the mechanical-system calculation and later
                // unit conversion never change the caller's loadCycle.
                var lCycle = loadCycle.Clone();
                lCycle = LoadCycleDataCalculator.CalculateMechanicalSystem(parameterValues, lCycle,
                    transmission ?? GetDefaultTransmission(mechSysDefinition), mechSysDefinition, loadDistribution,
                    motorParameters.NumberOfPoles, motorParameters.Horsepower);

                // Imported CSV cycles are discretized differently, which is signalled by this
                // flag.
                var cycleImportFromCsv = mechSysDefinition.DeviceTypeId.Equals(Guids4Plugin.LoadCycleImportDeviceTypeId);
                // Discretization runs before the linear-feeder conversion, so the discretized load
                // keeps revolutions/s. Only the extracted load points see rpm.
                discRes.DiscretizedLoad = Discretizer.DiscretizeLoad(lCycle, 1.0, cycleImportFromCsv, progress, deltaT);

                // For a linear-motor feeder the speeds and accelerations are scaled by 60 (m/min, as
                // the linear motor's loads read them) before the load points are extracted.
                if (mechSysDefinition.ModelType.Equals(ModelType.LinearDrivenModel))
                    lCycle = ConvertUnitsForLinearMechanics(lCycle);

                var isSinusoidal = MechanicalSystemCalculationHelper.IsTorqueSinusoidal(mechSysDefinition.ModelType, parameterValues);
                discRes.CalculatedLoadPoints = ExtractLoadPoints.Extract(lCycle, isSinusoidal);
                discRes.IsValid = true;
            }

            return discRes;
        }

        /// <summary>
        /// Calculates discretized load for use with Motor selection. The returned load data is modified depending on the given motor transmission chain (if one is given).
        /// If <paramref name="motorTransmission"/> is null, the discretized loads data will not contain any value modifications after it is returned.
        /// </summary>
        /// <param name="loadCycle">The data of the load cycle.</param>
        /// <param name="transmission">The transmission of the mechanical component.</param>
        /// <param name="motorTransmission">The transmission of the motor (if there is any).</param>
        /// <param name="mechSysDefinition">The definition of the mechanical component.</param>
        /// <param name="parameterValues">The parameter values of the selected component.</param>
        /// <param name="loadDistribution">The load distribution.</param>
        public static DiscretizedLoad CalculateDiscretizedLoadAtMotorShaft(
            LoadCycleData loadCycle,
            Transmission transmission,
            ITransmissionChain motorTransmission,
            MechanicalSystemDefinition mechSysDefinition,
            IList<ParameterValue> parameterValues,
            LoadDistribution loadDistribution)
        {
            var discretizedLoad = new DiscretizedLoad();
            if (loadCycle != null && loadCycle.Load.IsValid)
            {
                var lCycle = loadCycle.Clone();
                lCycle = LoadCycleDataCalculator.CalculateMechanicalSystem(parameterValues, lCycle,
                    transmission ?? GetDefaultTransmission(mechSysDefinition), mechSysDefinition, loadDistribution,
                    null, null);

                // The motor transmission is applied after the mechanical system is calculated, so
                // its segments already carry the mechanical-side values. A null transmission
                // leaves them unchanged.
                lCycle = ApplyMotorTransmission(lCycle, motorTransmission);

                var cycleImportFromCsv = mechSysDefinition.DeviceTypeId.Equals(Guids4Plugin.LoadCycleImportDeviceTypeId);
                discretizedLoad = Discretizer.DiscretizeLoad(lCycle, 1.0, cycleImportFromCsv, null, null);
            }

            return discretizedLoad;
        }

        internal static LoadCycleData ApplyMotorTransmission(LoadCycleData lCycle, ITransmissionChain motorTransmission)
        {
            if (motorTransmission == null)
                return lCycle;

            List<LoadSegment> motorSegments = new List<LoadSegment>();
            // Every setting other than NoBreak counts as friction in braking for the transmission
            // calculation.
            bool frictionInBreak = lCycle.Load.FrictionInBreak != FrictionBreakType.NoBreak;
            foreach (var segment in lCycle.Load.LoadSegments)
            {
                motorSegments.Add(TransmitSingleSegmentToMotor(motorTransmission, segment, frictionInBreak));
            }

            // The clone keeps the cycle's other settings, and only the segment list is replaced by
            // the motor-side segments.
            var motorLCycle = lCycle.Clone();
            motorLCycle.Load.LoadSegments = motorSegments;
            return motorLCycle;
        }

        private static LoadSegment TransmitSingleSegmentToMotor(ITransmissionChain motorTransmission, LoadSegment segment,
            bool frictionInBreak)
        {
            //Note: From parent-child relations of LoadSegment, It will be used only parent LoadSegment objects, which represents movementSegments
            var isLinear = segment.TypeOfMovement == MovementType.Constant;
            // The transmission chain works in rpm, so speed and acceleration are multiplied by 60
            // here and divided by 60 on the way back. Example: 25 rev/s becomes 1500 rpm.
            var startingValues = new ValuesToTransmit(
                segment.StartSpeed * 60, // Convert revolutions/s to rpm, NOTE: in this phase it has been decided that
                                // functions still using revolutions/s data units, for reasons of unit homogeneity. But
                                // the data that depend on the slot user, and will be exposed in the interface, will be
                                // in rpm, therefore has to be scaled types of functions.
                segment.StartEffect,
                segment.StartAcceleration * 60,
                segment.IsStartRegenerative ? OperationMode.Regenerative : OperationMode.Motoring);

            // int.MaxValue and 0 are passed the same way for start and end, so both ends go
            // through the same chain.
            var startingValuesOnMotor = motorTransmission.CalculateInput(startingValues,
                isLinear, frictionInBreak, int.MaxValue, 0);


            var endingValues = new ValuesToTransmit(
                segment.EndSpeed * 60, // Convert revolutions/s to rpm
                segment.EndEffect,
                segment.EndAcceleration * 60,
                segment.IsEndRegenerative ? OperationMode.Regenerative : OperationMode.Motoring);

            var endValuesOnMotor = motorTransmission.CalculateInput(endingValues,
                isLinear, frictionInBreak, int.MaxValue, 0);


           // The new segment copies only speeds, accelerations, effects, duration and movement
           // type. Flags such as regenerative start or end are not carried over.
           return new LoadSegment
           {
                StartSpeed = startingValuesOnMotor.Speed / 60, // Convert rpm to revolutions/s
                StartAcceleration = startingValuesOnMotor.Acceleration / 60,
                StartEffect = startingValuesOnMotor.Torque,
                EndSpeed = endValuesOnMotor.Speed / 60,
                EndAcceleration = endValuesOnMotor.Acceleration /60,
                EndEffect = endValuesOnMotor.Torque,
                Duration = segment.Duration,
                TypeOfMovement = segment.TypeOfMovement
            };
        }

        private static Transmission GetDefaultTransmission(MechanicalSystemDefinition input)
        {
            var transmission = new Transmission();
            // With no gear definitions the result is an empty transmission. Elements get names and
            // types but no parameter entries.
            if (input?.Gears != null)
                foreach (var machineGear in input.Gears)
                {
                    ITransmissionElement transmissionElement = new TransmissionElement
                    {
                        Index = machineGear.Index,
                        Name = machineGear.Name,
                        GearType = machineGear.Type,
                        ParameterEntries = new List<TransmissionElementParameterValue>()
                    };
                    transmission.Elements.Add(transmissionElement);
                }

            return transmission;
        }

        private static LoadCycleData ConvertUnitsForLinearMechanics(LoadCycleData load)
        {
            // The clone is mutated in place, so the input cycle keeps revolutions/s.
            var result = load.Clone();
            foreach (LoadSegment segment in result.Load.LoadSegments)
            {
                // For linear units converts revolutions/s to rpm
                segment.StartSpeed = segment.StartSpeed * 60;
                segment.EndSpeed = segment.EndSpeed * 60;
                segment.StartAcceleration = segment.StartAcceleration * 60;
                segment.EndAcceleration = segment.EndAcceleration * 60;
            }
            return result;
        }
    }
}
