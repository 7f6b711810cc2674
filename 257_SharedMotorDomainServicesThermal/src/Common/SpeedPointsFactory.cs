/*
 * Builds speed grids for curve evaluation, dividing each speed limit by 60 before sampling. The S1
 * grid runs evenly from zero to the lowest of the motor, gearbox thermal and seal maxima. The max
 * grid runs up to the lowest limit, rated speed included, and where the gearbox allows more it
 * continues in a second even stretch up to the gearbox limit.
 */
using System;
using System.Collections.Generic;
using Shared.Motor.DomainServices.ThermalModel.Compare;

namespace Shared.Motor.DomainServices.ThermalModel.Common
{
    public class SpeedPointsFactory
    {
        private readonly double _ratedSpeedMotor;
        private readonly double _maxSpeedMotor;
        private readonly double _maxSpeedThermalGearbox;
        private readonly double _maxSpeedSealGearbox;


        public SpeedPointsFactory(double ratedSpeedMotor, double maxSpeedMotor, double maxThermalSpeedGearbox,
            double maxSealSpeedGearbox)
        {
            _ratedSpeedMotor = ratedSpeedMotor;
            _maxSpeedMotor = maxSpeedMotor;
            _maxSpeedThermalGearbox = maxThermalSpeedGearbox;
            _maxSpeedSealGearbox = maxSealSpeedGearbox;
        }

        public List<double> CreateSpeedPoints(int numberPointsNeededUpToRatedSpeed, bool isForS1)
        {
            if (isForS1)
            {
                return CreateSpeedPoints4S1(numberPointsNeededUpToRatedSpeed);
            }

            return CreateSpeedPoints4Max(numberPointsNeededUpToRatedSpeed);
        }

        public List<double> CreateSpeedPoints4S1(int numberPointsNeededUpToRatedSpeed)
        {
            var speedLimitMotor = Math.Min(_maxSpeedMotor, _maxSpeedThermalGearbox);
            speedLimitMotor = Math.Min(speedLimitMotor, _maxSpeedSealGearbox);

            var speedPoints = Linspace.MakeValues(0, speedLimitMotor / 60, 2 * numberPointsNeededUpToRatedSpeed);
            // The seal limit is appended after the grid, so when it is the lowest of the three
            // maxima the last two points are equal.
            speedPoints.Add(_maxSpeedSealGearbox / 60);

            return speedPoints;
        }

        public List<double> CreateSpeedPoints4Max(int nNumberPointsNeededUpToRatedSpeed)
        {
            var speedLimitMotor = Math.Min(_ratedSpeedMotor, _maxSpeedSealGearbox);
            var speedLimitGearbox = Math.Min(_maxSpeedMotor, _maxSpeedThermalGearbox);
            speedLimitMotor = Math.Min(speedLimitMotor, speedLimitGearbox);

            var speedPoints = Linspace.MakeValues(0, speedLimitMotor / 60.0, nNumberPointsNeededUpToRatedSpeed + 1);

            // Example: n = 2, rated 3000, seal 6000, motor 6000 and thermal 4500 give the grid 0,
            // 25, 50; the gearbox limit 75 exceeds 50, so the result becomes 0, 25, 50, 62.5, 75.
            if (CompareDouble.IsGreater(speedLimitGearbox, speedLimitMotor))
            {
                // Dropping the last point keeps the shared boundary value from appearing twice;
                // index n equals the count left after the removal, so the second stretch is
                // appended at the end.
                speedPoints.RemoveAt(speedPoints.Count -1);
                speedPoints.InsertRange(nNumberPointsNeededUpToRatedSpeed, Linspace.MakeValues(speedLimitMotor / 60, speedLimitGearbox / 60, nNumberPointsNeededUpToRatedSpeed + 1));
            }

            return speedPoints;
        }
    }
}
