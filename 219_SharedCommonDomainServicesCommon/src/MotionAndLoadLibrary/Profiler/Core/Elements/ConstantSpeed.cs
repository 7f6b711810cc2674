/*
 * Defines the profiler's movement elements: a constant-speed segment, a dwell break, an empty
 * placeholder, and three linear-speed-ramp templates. Each element copies its inputs from a
 * ParameterBag into MotionTransferData in IngestParameters, and ResetToDefault seeds sample
 * values. The segment, break and placeholder rebuild their dynamics from the values passed in as
 * previousValues, holding them constant over the element's time span. The templates instead
 * calculate a piecewise-constant acceleration RangedFunction, wrap it in MotionDynamics, and take
 * their phase count and phase timings from that function's ranges.
 */
namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
	using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
	using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
	using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
	using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
	using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Polynomials;
	using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion;
	using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;
	using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements.Base;

	/// <summary>
	/// Segment that keeps the incoming speed for a fixed duration; it always has exactly one phase.
	/// </summary>
	internal class ConstantSpeed : DynamicsMovement
	{
		public ConstantSpeed(Profile profile)
			: base(MovementGroup.Segment, MovementType.ConstantSpeed, profile)
		{
			AdjustPhaseCount(1);
		}

		public override void ResetToDefault()
		{
			InitializeParameter(PhysicalParameter.Time, 1);
		}

		internal override void RebuildDynamics(double time, IDictionary<Physical, double> previousValues)
		{
			// The speed level is read from previousValues under the profile's speed type, so the
			// movement continues at whatever speed it receives, over the range 0..Time (DwellTime
			// instead builds its range from the time argument).
			var defaultFunction = (SteadyFunction)new ConstantFunction(previousValues[this.Profile.TypeOfSpeed])
							   .DefineRangeX(new ValueRange(0, MotionTransferData.Time));

			this.motionDynamics = new MotionDynamics(this.Profile.TypeOfApplication.IsLinear(), defaultFunction,
												MotionParameter.Speed);

			// With a single phase, spreading the time equally gives that phase the whole duration.
			this.AdjustPhaseTimingEqually(MotionTransferData.Time);

			base.RebuildDynamics(time: time, previousValues: previousValues);
		}

		protected override void IngestParameters(ParameterBag parameters)
		{
			// Time is mandatory; the later TryGetValue result is discarded because presence has
			// already been checked here.
			if (!parameters.ContainsKey(PhysicalParameter.Time))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameter must contain a time value");

			_ = parameters.TryGetValue(PhysicalParameter.Time, out ParameterBag.ParameterItem timeItem);

			MotionTransferData.Time = timeItem;
		}
	}

	/// <summary>
	/// Break that holds the position for MotionTransferData.Time, with speed, acceleration and jerk
	/// all zero; one phase.
	/// </summary>
	internal class DwellTime : Movement
	{
		public DwellTime(Profile profile)
			: base(MovementGroup.Break, MovementType.DwellTime, profile)
		{
			AdjustPhaseCount(1);
		}

		public override void ResetToDefault()
		{
			InitializeParameter(PhysicalParameter.Time, 1);
		}

		internal override void RebuildDynamics(double time, IDictionary<Physical, double> previousValues)
		{
			// Unlike ConstantSpeed, the range is absolute, starting at the given time; for
			// example, time 4 with Time 2 gives [4, 6].
			var dwellTimeRange = new ValueRange(time, time + MotionTransferData.Time);

			// Distance stays at the incoming value under the profile's distance type, so a missing
			// key in previousValues fails here.
			this.Dynamics.Bind(this.Profile.TypeOfDistance,
							   TimedElement.CreateConstantFunction(dwellTimeRange, previousValues[this.Profile.TypeOfDistance]));
			this.Dynamics.Bind(this.Profile.TypeOfSpeed, TimedElement.CreateConstantFunction(dwellTimeRange, 0));
			this.Dynamics.Bind(this.Profile.TypeOfAcceleration, TimedElement.CreateConstantFunction(dwellTimeRange, 0));
			this.Dynamics.Bind(this.Profile.TypeOfJerk, TimedElement.CreateConstantFunction(dwellTimeRange, 0));

			// The dynamics' time range is set explicitly to the same dwell range that all four
			// bound functions use.
			this.Dynamics.TimeRange = dwellTimeRange;

			this.AdjustPhaseTimingEqually(MotionTransferData.Time);

			this.FinalizeDynamics(time: time, previousValues: previousValues);
		}

		protected override void IngestParameters(ParameterBag parameters)
		{
			MotionTransferData.Time = parameters[PhysicalParameter.Time];
		}
	}

	/// <summary>
	/// Placeholder movement of undefined type with zero phases and no parameters, so ResetToDefault
	/// has nothing to seed.
	/// </summary>
	internal class EmptyMovement : Movement
	{
		public EmptyMovement(Profile profile)
			: base(MovementGroup.Move, movementType: MovementType.Undefined, profile)
		{
			this.AdjustPhaseCount(0);
		}

		public override void ResetToDefault() { }

		internal override void RebuildDynamics(double time, IDictionary<Physical, double> previousValues)
		{
			// The span is a fixed unit length from the given time, independent of any parameter.
			this.Dynamics.TimeRange = new ValueRange(time, time + 1);

			// Every incoming physical quantity is carried forward unchanged as a constant function
			// with no explicit x range.
			foreach (var entry in previousValues)
				this.Dynamics.Bind(entry.Key, (SteadyFunction)new ConstantFunction(entry.Value));

			this.FinalizeDynamics(time: time, previousValues: previousValues);
		}
	}

	/// <summary>
	/// Template for a ramp with equal acceleration and deceleration magnitudes that reaches at most
	/// the given speed while covering the given distance; the phase count is set in Calculate from
	/// the resulting function.
	/// </summary>
	internal class LinearSpeedRampSymmetric : DynamicsMovement
	{
		public LinearSpeedRampSymmetric(Profile profile)
			: base(MovementGroup.Template, MovementType.LinearSpeedRampSymmetric, profile) { }

		public override void ResetToDefault()
		{
			InitializeParameter(PhysicalParameter.Distance, 2);
			InitializeParameter(PhysicalParameter.Speed, 1);
			InitializeParameter(PhysicalParameter.Acceleration, 1);
		}

		/// <summary>
		/// Builds a trapezoid (accelerate, cruise, decelerate) or, when the distance is too short
		/// to reach full speed, a triangle (accelerate, decelerate), as an acceleration function
		/// from which MotionDynamics derives speed and distance.
		/// </summary>
		protected override void Calculate()
		{
			var distance = MotionTransferData.Distance;
			var speed = MotionTransferData.Speed;
			var constantAcceleration = MotionTransferData.Acceleration;

			this.SetDefinitionParameter(PhysicalParameter.Distance, distance);
			this.SetDefinitionParameter(PhysicalParameter.Speed, speed);
			this.SetDefinitionParameter(PhysicalParameter.Acceleration, constantAcceleration);

			var dynamicsTimeRange = new ValueRange(0, double.PositiveInfinity);
			var useDirectionDependentResolving = this.Profile.TypeOfApplication.IsLinear();

			var resultRampFunction = new RangedFunction();

			// Helper dynamics with unbounded constant acceleration, used only to look up when the
			// target speed is reached and how far the axis has moved by then.
			var calculatedDynamics = new MotionDynamics(
															useDirectionDependentResolving,
															new ConstantFunction(constantAcceleration),
															MotionParameter.Acceleration);

			// The first time at which speed equals the target; with acceleration 1 and speed 1,
			// this gives 1.
			var timeForMaximumSpeed = calculatedDynamics.Speed.Function.Resolve(speed, dynamicsTimeRange).First().X;
			var distanceForMaximumSpeed = calculatedDynamics.Distance.GetY(timeForMaximumSpeed);

			// If reaching full speed already uses half the distance or more, there is no room for
			// a cruise phase. With the defaults (distance 2, speed 1, acceleration 1) the ratio is
			// 0.5 / 1 = 0.5, so the trapezoid branch runs. Using a ratio keeps the test meaningful
			// when distance and ramp distance are both negative.
			if (distanceForMaximumSpeed / (distance / 2) >= 1)
			{
				// Triangle case: accelerate until half the distance is covered, then decelerate.
				// For distance 2, speed 2, acceleration 1, this gives t = √2 ≈ 1.414.
				var timeForHalfRampFunction = calculatedDynamics.Distance.Function.Resolve(distance / 2, dynamicsTimeRange).First().X;

				_ = resultRampFunction.Define(0, new ConstantFunction(constantAcceleration));
				_ = resultRampFunction.Define(timeForHalfRampFunction, new ConstantFunction(-constantAcceleration));
				// The close point at six times the half-ramp time is provisional; it only makes
				// the function extend far enough to find where speed returns to zero.
				_ = resultRampFunction.Close(timeForHalfRampFunction * 6);

				var dynamicsOnFullRamp = new MotionDynamics(
															useDirectionDependentResolving,
															resultRampFunction,
															MotionParameter.Acceleration);
				// The zero crossing is searched between the half-ramp time and three times it; in
				// the √2 example, speed returns to zero at about 2.828.
				var crossingOfSpeedZeroLine = dynamicsOnFullRamp.Speed.Function.Resolve(0,
										new ValueRange(timeForHalfRampFunction, 3 * timeForHalfRampFunction));

				// The function is closed again at the last zero crossing found, so the movement
				// ends exactly at standstill.
				_ = resultRampFunction.Close(crossingOfSpeedZeroLine.Last().X);
			}
			else
			{
				// Despite the name, this is a time: the remaining distance divided by the speed,
				// i.e. the cruise duration. With the defaults, (2 − 2·0.5) / 1 = 1.
				var distanceLeftAfterRampsWithMaximumSpeed = (distance - (2 * distanceForMaximumSpeed)) / speed;

				_ = resultRampFunction.Define(0, new ConstantFunction(constantAcceleration));
				_ = resultRampFunction.Define(timeForMaximumSpeed, new ConstantFunction(0));
				// Deceleration starts after the ramp-up plus the cruise; with the defaults, at 1 +
				// 1 = 2.
				_ = resultRampFunction.Define(timeForMaximumSpeed + distanceLeftAfterRampsWithMaximumSpeed,
											  new ConstantFunction(-constantAcceleration));
				// Provisional end used only for the zero-speed search below; with the defaults it
				// is 3·1 + 1 = 4.
				_ = resultRampFunction.Close((3 * timeForMaximumSpeed) + distanceLeftAfterRampsWithMaximumSpeed);

				var dynamicsOnFullRamp = new MotionDynamics(
															useDirectionDependentResolving,
															resultRampFunction,
															MotionParameter.Acceleration);
				// With the defaults, speed is 1 at time 2 and reaches zero at 3, so the function
				// closes at 3 with three ranges.
				var crossingOfSpeedZeroLine = dynamicsOnFullRamp.Speed.Function.Resolve(0,
										new ValueRange(timeForMaximumSpeed + distanceLeftAfterRampsWithMaximumSpeed,
															  3 * timeForMaximumSpeed + distanceLeftAfterRampsWithMaximumSpeed));

				_ = resultRampFunction.Close(crossingOfSpeedZeroLine.Last().X);
			}

			// The stored dynamics are rebuilt from the final, closed acceleration function.
			this.motionDynamics = new MotionDynamics(useDirectionDependentResolving,
												resultRampFunction, MotionParameter.Acceleration);



			// One phase per range of the acceleration function, then the phase timings are taken
			// from the same ranges.
			var phases = resultRampFunction.RangeCount;
			this.AdjustPhaseCount(phases);

			this.AdjustPhaseTiming(resultRampFunction);
		}

		/// <summary>
		/// All three values are required; each missing one raises ArgumentOutOfRangeException
		/// before anything is stored.
		/// </summary>
		protected override void IngestParameters(ParameterBag parameters)
		{
			if (!parameters.ContainsKey(PhysicalParameter.Distance))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a distance time value");

			if (!parameters.ContainsKey(PhysicalParameter.Speed))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a speed time value");

			if (!parameters.ContainsKey(PhysicalParameter.Acceleration))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a acceleration value");

			_ = parameters.TryGetValue(PhysicalParameter.Distance, out ParameterBag.ParameterItem distanceItem);
			_ = parameters.TryGetValue(PhysicalParameter.Speed, out ParameterBag.ParameterItem speedItem);
			_ = parameters.TryGetValue(PhysicalParameter.Acceleration, out ParameterBag.ParameterItem accelerationItem);

			MotionTransferData.Distance = distanceItem;
			MotionTransferData.Speed = speedItem;
			MotionTransferData.Acceleration = accelerationItem;

			// CheckDirection runs only after distance, speed and acceleration have all been
			// stored.
			this.CheckDirection();
		}
	}

	/// <summary>
	/// Template that accelerates and decelerates over given times to a given speed and fits the
	/// total distance, either by inserting a cruise phase or by scaling the ramp down.
	/// </summary>
	internal class LinearSpeedRampWithTotalDistance : DynamicsMovement
	{
		public LinearSpeedRampWithTotalDistance(Profile profile)
			: base(MovementGroup.Template, MovementType.LinearSpeedRampWithTotalDistance, profile) { }

		public override void ResetToDefault()
		{
			InitializeParameter(PhysicalParameter.AccelerationTime, 1);
			InitializeParameter(PhysicalParameter.DecelerationTime, 1);
			InitializeParameter(PhysicalParameter.Distance, 2);
			InitializeParameter(PhysicalParameter.Speed, 1);
		}

		protected override void Calculate()
		{
			var distance = MotionTransferData.Distance;
			var speed = MotionTransferData.Speed;
			var accelerationTime = MotionTransferData.AccelerationTime;
			var decelerationTime = MotionTransferData.DecelerationTime;

			// Distance and speed must share a sign, with zero distance counted as positive; for
			// example, distance −1 with speed 1 is rejected.
			if ((distance < 0) && (speed >= 0))
				throw new InvalidProfileDataException(message: "Invalid distance and speed data") { InvalidMovement = this };

			if ((distance >= 0) && (speed < 0))
				throw new InvalidProfileDataException(message: "Invalid distance and speed data") { InvalidMovement = this };

			var dynamicsTimeRange = new ValueRange(0, double.PositiveInfinity);
			var useDirectionDependentResolving = this.Profile.TypeOfApplication.IsLinear();

			// Constant rates that reach the speed in accelerationTime and drop back to zero in
			// decelerationTime; with speed 1 and times 1 and 1, these are +1 and −1.
			var constantAcceleration = speed / accelerationTime;
			var constantDeceleration = -speed / decelerationTime;

			var resultRampFunction = new RangedFunction().Define(0, new ConstantFunction(constantAcceleration))
														 .Define(accelerationTime, new ConstantFunction(constantDeceleration))
														 .Close(accelerationTime + decelerationTime);

			var calculatedDynamics = new MotionDynamics(
														useDirectionDependentResolving,
														resultRampFunction,
														MotionParameter.Acceleration);

			// Distance covered by the two ramps alone; with the defaults, 1·(1 + 1)/2 = 1.
			var distanceWithoutConstantSpeedPhase = calculatedDynamics.Distance.GetY(accelerationTime + decelerationTime);

			var relativeDifferenceOfDistances = distanceWithoutConstantSpeedPhase / distance;

			// The ramps alone fall short of the distance, so a cruise phase fills the gap. Values
			// very close to 1 fall to neither branch and keep the plain two-ramp function.
			if ((relativeDifferenceOfDistances < 1) && !relativeDifferenceOfDistances.IsVeryCloseTo(1))
			{
				// With the defaults, (2 − 1) / 1 = 1, giving accelerate [0,1), cruise [1,2),
				// decelerate [2,3].
				var timeForConstantSpeedPhase = (distance - distanceWithoutConstantSpeedPhase) / speed;

				resultRampFunction = new RangedFunction().Define(0, new ConstantFunction(constantAcceleration))
														 .Define(accelerationTime, new ConstantFunction(0))
														 .Define(accelerationTime + timeForConstantSpeedPhase,
																 new ConstantFunction(constantDeceleration))
														 .Close(accelerationTime + timeForConstantSpeedPhase + decelerationTime);
			}

			else if (relativeDifferenceOfDistances > 1)
			{
				// The ramps overshoot, so the distance curve is rebuilt through Scale(1, distance
				// / rampDistance); for distance 0.5 against ramp distance 1, the factor is 0.5.
				var scaledDistanceFunction = calculatedDynamics.Distance.Function.Scale(1, distance / distanceWithoutConstantSpeedPhase);

				calculatedDynamics = new MotionDynamics(useDirectionDependentResolving,
													scaledDistanceFunction, MotionParameter.Distance);

				resultRampFunction = calculatedDynamics.Acceleration.Function as RangedFunction;

				var calculatedSpeedRange = calculatedDynamics.Speed.ValueRange;

				// Speed is replaced by the peak of the scaled speed curve (its minimum for a
				// negative move), because the target speed is no longer reached.
				speed = (speed > 0) ? calculatedSpeedRange.Maximum : calculatedSpeedRange.Minimum;
			}

			this.motionDynamics = new MotionDynamics(
														useDirectionDependentResolving,
														resultRampFunction, MotionParameter.Acceleration);

			var phases = resultRampFunction.RangeCount;
			this.AdjustPhaseCount(phases);

			this.AdjustPhaseTiming(resultRampFunction);

			// Definition parameters are recorded only after the calculation, so a speed reduced by
			// scaling is what gets stored.
			this.SetDefinitionParameter(PhysicalParameter.AccelerationTime, accelerationTime);
			this.SetDefinitionParameter(PhysicalParameter.DecelerationTime, decelerationTime);
			this.SetDefinitionParameter(PhysicalParameter.Distance, distance);
			this.SetDefinitionParameter(PhysicalParameter.Speed, speed);
		}

		/// <summary>
		/// All four values are required; each missing one raises ArgumentOutOfRangeException.
		/// </summary>
		protected override void IngestParameters(ParameterBag parameters)
		{
			if (!parameters.ContainsKey(PhysicalParameter.AccelerationTime))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a acceleration time value");

			if (!parameters.ContainsKey(PhysicalParameter.DecelerationTime))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a deceleration time value");

			if (!parameters.ContainsKey(PhysicalParameter.Distance))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a distance value");

			if (!parameters.ContainsKey(PhysicalParameter.Speed))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a speed value");

			_ = parameters.TryGetValue(PhysicalParameter.AccelerationTime, out ParameterBag.ParameterItem accelerationTimeItem);
			_ = parameters.TryGetValue(PhysicalParameter.DecelerationTime, out ParameterBag.ParameterItem decelerationTimeItem);
			_ = parameters.TryGetValue(PhysicalParameter.Distance, out ParameterBag.ParameterItem distanceItem);
			_ = parameters.TryGetValue(PhysicalParameter.Speed, out ParameterBag.ParameterItem speedItem);

			MotionTransferData.AccelerationTime = accelerationTimeItem;
			MotionTransferData.DecelerationTime = decelerationTimeItem;
			MotionTransferData.Distance = distanceItem;
			MotionTransferData.Speed = speedItem;
		}
	}

	/// <summary>
	/// Template that fits accelerate, optional cruise and decelerate phases into a fixed total time
	/// at a given speed.
	/// </summary>
	internal class LinearSpeedRampWithTotalTime : DynamicsMovement
	{
		public LinearSpeedRampWithTotalTime(Profile profile)
			: base(MovementGroup.Template, MovementType.LinearSpeedRampWithTotalTime, profile) { }

		public override void ResetToDefault()
		{
			InitializeParameter(PhysicalParameter.AccelerationTime, 1);
			InitializeParameter(PhysicalParameter.DecelerationTime, 1);
			InitializeParameter(PhysicalParameter.Time, 3);
			InitializeParameter(PhysicalParameter.Speed, 1);
		}

		protected override void Calculate()
		{
			var totalTime = MotionTransferData.Time;
			var speed = MotionTransferData.Speed;
			var accelerationTime = MotionTransferData.AccelerationTime;
			var decelerationTime = MotionTransferData.DecelerationTime;

			// Cruise duration left after both ramps; with the defaults, 3 − (1 + 1) = 1.
			var rampConstantTime = totalTime - (accelerationTime + decelerationTime);

			// The definition parameters are recorded before validation, so they are stored even
			// when the time check below throws.
			this.SetDefinitionParameter(PhysicalParameter.AccelerationTime, MotionTransferData.AccelerationTime);
			this.SetDefinitionParameter(PhysicalParameter.DecelerationTime, MotionTransferData.DecelerationTime);
			this.SetDefinitionParameter(PhysicalParameter.Time, MotionTransferData.Time);
			this.SetDefinitionParameter(PhysicalParameter.Speed, MotionTransferData.Speed);

			// The ramps cannot be longer than the total time; for example, total time 1.5 with two
			// ramps of 1 is rejected.
			if (rampConstantTime < 0)
				throw new InvalidProfileDataException(message: "Invalid time data") { InvalidMovement = this };

			var dynamicsTimeRange = new ValueRange(0, double.PositiveInfinity);
			var useDirectionDependentResolving = this.Profile.TypeOfApplication.IsLinear();

			var resultRampFunction = new RangedFunction();

			var constantAcceleration = speed / accelerationTime;
			_ = resultRampFunction.Define(0, new ConstantFunction(constantAcceleration));
			// The cruise range is added only when its duration is positive. At exactly zero,
			// deceleration begins right at accelerationTime and the function has two ranges
			// instead of three.
			if (rampConstantTime > 0)
			{
				_ = resultRampFunction.Define(accelerationTime, new ConstantFunction(0));
			}
			var constantDeceleration = -speed / decelerationTime;
			// The deceleration start is accelerationTime + cruise time, which places the end of
			// deceleration at totalTime.
			_ = resultRampFunction.Define(accelerationTime + rampConstantTime, new ConstantFunction(constantDeceleration));
			_ = resultRampFunction.Close(totalTime);

			this.motionDynamics = new MotionDynamics(
														useDirectionDependentResolving,
														resultRampFunction, MotionParameter.Acceleration);

			// With the defaults, this gives three phases: accelerate [0,1), cruise [1,2),
			// decelerate [2,3].
			var phases = resultRampFunction.RangeCount;
			this.AdjustPhaseCount(phases);

			this.AdjustPhaseTiming(resultRampFunction);
		}

		/// <summary>
		/// All four values are required; each missing one raises ArgumentOutOfRangeException before
		/// any value is stored.
		/// </summary>
		protected override void IngestParameters(ParameterBag parameters)
		{
			if (!parameters.ContainsKey(PhysicalParameter.AccelerationTime))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a acceleration time value");

			if (!parameters.ContainsKey(PhysicalParameter.DecelerationTime))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a deceleration time value");

			if (!parameters.ContainsKey(PhysicalParameter.Time))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a time value");

			if (!parameters.ContainsKey(PhysicalParameter.Speed))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a speed value");

			_ = parameters.TryGetValue(PhysicalParameter.AccelerationTime, out ParameterBag.ParameterItem accelerationTimeItem);
			_ = parameters.TryGetValue(PhysicalParameter.DecelerationTime, out ParameterBag.ParameterItem decelerationTimeItem);
			_ = parameters.TryGetValue(PhysicalParameter.Time, out ParameterBag.ParameterItem timeItem);
			_ = parameters.TryGetValue(PhysicalParameter.Speed, out ParameterBag.ParameterItem speedItem);

			MotionTransferData.AccelerationTime = accelerationTimeItem;
			MotionTransferData.DecelerationTime = decelerationTimeItem;
			MotionTransferData.Time = timeItem;
			MotionTransferData.Speed = speedItem;
		}
	}
}
