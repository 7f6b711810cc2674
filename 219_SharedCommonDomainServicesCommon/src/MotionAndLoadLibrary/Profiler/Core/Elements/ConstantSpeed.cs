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

	internal class ConstantSpeed : DynamicsMovement
	{
		public ConstantSpeed(Profile profile)
			: base(MovementGroup.Segment, MovementType.ConstantSpeed, profile)
		{
			AdjustPhaseCount(1);
		}

		public override void ResetToDefault()
		{
			InitializeParameter(key: PhysicalParameter.Time, value: 1);
		}

		internal override void RebuildDynamics(double time, IDictionary<Physical, double> previousValues)
		{
			// The speed carried over from the preceding segment is held constant for the whole
			// duration.
			var defaultFunction = (SteadyFunction)new ConstantFunction(y: previousValues[key: this.Profile.TypeOfSpeed])
							   .DefineRangeX(range: new ValueRange(0, MotionTransferData.Time));

			this.motionDynamics = new MotionDynamics(useDirectionDependentResolving: this.Profile.TypeOfApplication.IsLinear(), function: defaultFunction,
												motionRoot: MotionParameter.Speed);

			// A single phase spans the full duration.
			this.AdjustPhaseTimingEqually(duration: MotionTransferData.Time);

			base.RebuildDynamics(time: time, previousValues: previousValues);
		}

		protected override void IngestParameters(ParameterBag parameters)
		{
			// Only Time is required; the value is read through TryGetValue once its presence is
			// confirmed.
			if (!parameters.ContainsKey(key: PhysicalParameter.Time))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameter must contain a time value");

			_ = parameters.TryGetValue(key: PhysicalParameter.Time, value: out ParameterBag.ParameterItem timeItem);

			MotionTransferData.Time = timeItem;
		}
	}

	internal class DwellTime : Movement
	{
		public DwellTime(Profile profile)
			: base(MovementGroup.Break, MovementType.DwellTime, profile)
		{
			AdjustPhaseCount(1);
		}

		public override void ResetToDefault()
		{
			InitializeParameter(key: PhysicalParameter.Time, value: 1);
		}

		internal override void RebuildDynamics(double time, IDictionary<Physical, double> previousValues)
		{
			// The pause is placed in absolute time, starting where the previous segment ended.
			var dwellTimeRange = new ValueRange(minimum: time, maximum: time + MotionTransferData.Time);

			// Position stays at its previous value while speed, acceleration and jerk are zero.
			this.Dynamics.Bind(binding: this.Profile.TypeOfDistance,
							   function: TimedElement.CreateConstantFunction(range: dwellTimeRange, value: previousValues[key: this.Profile.TypeOfDistance]));
			this.Dynamics.Bind(binding: this.Profile.TypeOfSpeed, function: TimedElement.CreateConstantFunction(range: dwellTimeRange, value: 0));
			this.Dynamics.Bind(binding: this.Profile.TypeOfAcceleration, function: TimedElement.CreateConstantFunction(range: dwellTimeRange, value: 0));
			this.Dynamics.Bind(binding: this.Profile.TypeOfJerk, function: TimedElement.CreateConstantFunction(range: dwellTimeRange, value: 0));

			this.Dynamics.TimeRange = dwellTimeRange;

			this.AdjustPhaseTimingEqually(duration: MotionTransferData.Time);

			this.FinalizeDynamics(time: time, previousValues: previousValues);
		}

		protected override void IngestParameters(ParameterBag parameters)
		{
			MotionTransferData.Time = parameters[key: PhysicalParameter.Time];
		}
	}

	internal class EmptyMovement : Movement
	{
		public EmptyMovement(Profile profile)
			: base(MovementGroup.Move, movementType: MovementType.Undefined, profile)
		{
			// It has no phases, so it adds no timed steps.
			this.AdjustPhaseCount(phaseCount: 0);
		}

		public override void ResetToDefault() { }

		/// <summary>
		/// A placeholder of one time unit that holds every previous value, so that following
		/// segments continue from the same state.
		/// </summary>
		internal override void RebuildDynamics(double time, IDictionary<Physical, double> previousValues)
		{
			this.Dynamics.TimeRange = new ValueRange(time, time + 1);

			foreach (var entry in previousValues)
				this.Dynamics.Bind(binding: entry.Key, function: (SteadyFunction)new ConstantFunction(y: entry.Value));

			this.FinalizeDynamics(time: time, previousValues: previousValues);
		}
	}

	internal class LinearSpeedRampSymmetric : DynamicsMovement
	{
		public LinearSpeedRampSymmetric(Profile profile)
			: base(MovementGroup.Template, MovementType.LinearSpeedRampSymmetric, profile) { }

		public override void ResetToDefault()
		{
			InitializeParameter(key: PhysicalParameter.Distance, value: 2);
			InitializeParameter(key: PhysicalParameter.Speed, value: 1);
			InitializeParameter(key: PhysicalParameter.Acceleration, value: 1);
		}

		protected override void Calculate()
		{
			var distance = MotionTransferData.Distance;
			var speed = MotionTransferData.Speed;
			var constantAcceleration = MotionTransferData.Acceleration;

			this.SetDefinitionParameter(key: PhysicalParameter.Distance, value: distance);
			this.SetDefinitionParameter(key: PhysicalParameter.Speed, value: speed);
			this.SetDefinitionParameter(key: PhysicalParameter.Acceleration, value: constantAcceleration);

			// Searches for roots cover the whole non-negative time axis, because the ramp end is
			// not known yet.
			var dynamicsTimeRange = new ValueRange(0, double.PositiveInfinity);
			var useDirectionDependentResolving = this.Profile.TypeOfApplication.IsLinear();

			var resultRampFunction = new RangedFunction();

			var calculatedDynamics = new MotionDynamics(
															useDirectionDependentResolving: useDirectionDependentResolving,
															function: new ConstantFunction(y: constantAcceleration),
															motionRoot: MotionParameter.Acceleration);

			// First time at which the speed reaches the target under constant acceleration from
			// rest; the search only looks at non-negative times.
			var timeForMaximumSpeed = calculatedDynamics.Speed.Function.Resolve(y: speed, range: dynamicsTimeRange).First().X;
			// Distance covered while reaching full speed; it decides below between a ramp with or
			// without a constant-speed stretch.
			var distanceForMaximumSpeed = calculatedDynamics.Distance.GetY(x: timeForMaximumSpeed);

			// Triangle case: reaching the target speed would take at least half the distance, so
			// the ramp peaks below that speed and turns at the half-distance point.
			if (distanceForMaximumSpeed / (distance / 2) >= 1)
			{
				// Solving distance = d/2 under constant acceleration from rest gives the turn
				// time; with distance 2 and acceleration 1 that is t = 1, reached at speed 1.
				var timeForHalfRampFunction = calculatedDynamics.Distance.Function.Resolve(y: distance / 2, range: dynamicsTimeRange).First().X;

				_ = resultRampFunction.Define(x: 0, function: new ConstantFunction(y: constantAcceleration));
				_ = resultRampFunction.Define(x: timeForHalfRampFunction, function: new ConstantFunction(y: -constantAcceleration));
				// Six half-ramp times is a provisional end, long enough that the speed reaches
				// zero inside it; the search below finds the real zero and the segment is closed
				// again there.
				_ = resultRampFunction.Close(x: timeForHalfRampFunction * 6);

				var dynamicsOnFullRamp = new MotionDynamics(
															useDirectionDependentResolving: useDirectionDependentResolving,
															function: resultRampFunction,
															motionRoot: MotionParameter.Acceleration);
				// Speed falls back to zero near twice the half-ramp time; the search window from
				// one to three half-ramp times keeps the start point at t = 0 out of the results.
				var crossingOfSpeedZeroLine = dynamicsOnFullRamp.Speed.Function.Resolve(y: 0,
										range: new ValueRange(minimum: timeForHalfRampFunction, maximum: 3 * timeForHalfRampFunction));

				// Last() takes the latest zero crossing in the window as the end of the
				// deceleration.
				_ = resultRampFunction.Close(x: crossingOfSpeedZeroLine.Last().X);
			}
			else
			{
				// Despite its name this holds a time: the distance left after both ramps,
				// travelled at full speed. With distance 4, speed 1 and acceleration 1, each ramp
				// covers 0.5, so (4 - 1) / 1 = 3.
				var distanceLeftAfterRampsWithMaximumSpeed = (distance - (2 * distanceForMaximumSpeed)) / speed;

				_ = resultRampFunction.Define(x: 0, function: new ConstantFunction(y: constantAcceleration));
				_ = resultRampFunction.Define(x: timeForMaximumSpeed, function: new ConstantFunction(y: 0));
				_ = resultRampFunction.Define(x: timeForMaximumSpeed + distanceLeftAfterRampsWithMaximumSpeed,
											  function: new ConstantFunction(y: -constantAcceleration));
				// Provisional end one extra ramp time past the expected stop; the zero-speed
				// search below sets the exact end.
				_ = resultRampFunction.Close(x: (3 * timeForMaximumSpeed) + distanceLeftAfterRampsWithMaximumSpeed);

				var dynamicsOnFullRamp = new MotionDynamics(
															useDirectionDependentResolving: useDirectionDependentResolving,
															function: resultRampFunction,
															motionRoot: MotionParameter.Acceleration);
				var crossingOfSpeedZeroLine = dynamicsOnFullRamp.Speed.Function.Resolve(y: 0,
										range: new ValueRange(minimum: timeForMaximumSpeed + distanceLeftAfterRampsWithMaximumSpeed,
															  maximum: 3 * timeForMaximumSpeed + distanceLeftAfterRampsWithMaximumSpeed));

				_ = resultRampFunction.Close(x: crossingOfSpeedZeroLine.Last().X);
			}

			this.motionDynamics = new MotionDynamics(useDirectionDependentResolving: useDirectionDependentResolving,
												function: resultRampFunction, motionRoot: MotionParameter.Acceleration);



			// One phase per range of the acceleration function: two for the triangle case, three
			// when a constant-speed stretch exists.
			var phases = resultRampFunction.RangeCount;
			this.AdjustPhaseCount(phaseCount: phases);

			this.AdjustPhaseTiming(function: resultRampFunction);
		}

		protected override void IngestParameters(ParameterBag parameters)
		{
			if (!parameters.ContainsKey(key: PhysicalParameter.Distance))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a distance time value");

			if (!parameters.ContainsKey(key: PhysicalParameter.Speed))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a speed time value");

			if (!parameters.ContainsKey(key: PhysicalParameter.Acceleration))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a acceleration value");

			_ = parameters.TryGetValue(key: PhysicalParameter.Distance, value: out ParameterBag.ParameterItem distanceItem);
			_ = parameters.TryGetValue(key: PhysicalParameter.Speed, value: out ParameterBag.ParameterItem speedItem);
			_ = parameters.TryGetValue(key: PhysicalParameter.Acceleration, value: out ParameterBag.ParameterItem accelerationItem);

			MotionTransferData.Distance = distanceItem;
			MotionTransferData.Speed = speedItem;
			MotionTransferData.Acceleration = accelerationItem;

			// Checks the movement direction once the inputs are stored, before any calculation
			// uses them.
			this.CheckDirection();
		}
	}

	internal class LinearSpeedRampWithTotalDistance : DynamicsMovement
	{
		public LinearSpeedRampWithTotalDistance(Profile profile)
			: base(MovementGroup.Template, MovementType.LinearSpeedRampWithTotalDistance, profile) { }

		public override void ResetToDefault()
		{
			InitializeParameter(key: PhysicalParameter.AccelerationTime, value: 1);
			InitializeParameter(key: PhysicalParameter.DecelerationTime, value: 1);
			InitializeParameter(key: PhysicalParameter.Distance, value: 2);
			InitializeParameter(key: PhysicalParameter.Speed, value: 1);
		}

		protected override void Calculate()
		{
			var distance = MotionTransferData.Distance;
			var speed = MotionTransferData.Speed;
			var accelerationTime = MotionTransferData.AccelerationTime;
			var decelerationTime = MotionTransferData.DecelerationTime;

			// Distance and speed have to share a sign; a mismatch cannot be reached with speed
			// ramps that start and end at rest.
			if ((distance < 0) && (speed >= 0))
				throw new InvalidProfileDataException(message: "Invalid distance and speed data") { InvalidMovement = this };

			if ((distance >= 0) && (speed < 0))
				throw new InvalidProfileDataException(message: "Invalid distance and speed data") { InvalidMovement = this };

			var dynamicsTimeRange = new ValueRange(0, double.PositiveInfinity);
			var useDirectionDependentResolving = this.Profile.TypeOfApplication.IsLinear();

			// Both accelerations follow from reaching the speed within the given times; a zero
			// ramp time makes them infinite.
			var constantAcceleration = speed / accelerationTime;
			var constantDeceleration = -speed / decelerationTime;

			var resultRampFunction = new RangedFunction().Define(x: 0, function: new ConstantFunction(y: constantAcceleration))
														 .Define(x: accelerationTime, function: new ConstantFunction(y: constantDeceleration))
														 .Close(x: accelerationTime + decelerationTime);

			var calculatedDynamics = new MotionDynamics(
														useDirectionDependentResolving: useDirectionDependentResolving,
														function: resultRampFunction,
														motionRoot: MotionParameter.Acceleration);

			var distanceWithoutConstantSpeedPhase = calculatedDynamics.Distance.GetY(x: accelerationTime + decelerationTime);

			var relativeDifferenceOfDistances = distanceWithoutConstantSpeedPhase / distance;

			// Ramps alone fall short of the distance, so a constant-speed stretch fills the gap.
			// Values very close to 1 count as an exact fit and keep the two-phase ramp.
			if ((relativeDifferenceOfDistances < 1) && !relativeDifferenceOfDistances.IsVeryCloseTo(value: 1))
			{
				// With speed 1, ramp times 1 and 1, and distance 3, the ramps cover 1, which
				// leaves a stretch of 2.
				var timeForConstantSpeedPhase = (distance - distanceWithoutConstantSpeedPhase) / speed;

				resultRampFunction = new RangedFunction().Define(x: 0, function: new ConstantFunction(y: constantAcceleration))
														 .Define(x: accelerationTime, function: new ConstantFunction(y: 0))
														 .Define(x: accelerationTime + timeForConstantSpeedPhase,
																 function: new ConstantFunction(y: constantDeceleration))
														 .Close(x: accelerationTime + timeForConstantSpeedPhase + decelerationTime);
			}

			else if (relativeDifferenceOfDistances > 1)
			{
				// Scaling the time axis by distance / rampDistance keeps the accelerate/decelerate
				// shape and covers exactly the requested distance. Ramps that cover 4 for a
				// request of 2 are stretched by 0.5 along time.
				var scaledDistanceFunction = calculatedDynamics.Distance.Function.Scale(yScale: 1, distance / distanceWithoutConstantSpeedPhase);

				calculatedDynamics = new MotionDynamics(useDirectionDependentResolving: useDirectionDependentResolving,
													function: scaledDistanceFunction, motionRoot: MotionParameter.Distance);

				// The acceleration is derived back from the scaled distance curve so that phase
				// timing uses the rescaled ramp times.
				resultRampFunction = calculatedDynamics.Acceleration.Function as RangedFunction;

				var calculatedSpeedRange = calculatedDynamics.Speed.ValueRange;

				// After rescaling, the requested speed cannot be kept; the reported speed becomes
				// the peak of the new curve, taking the maximum or minimum according to the sign.
				speed = (speed > 0) ? calculatedSpeedRange.Maximum : calculatedSpeedRange.Minimum;
			}

			this.motionDynamics = new MotionDynamics(
														useDirectionDependentResolving: useDirectionDependentResolving,
														function: resultRampFunction, motionRoot: MotionParameter.Acceleration);

			var phases = resultRampFunction.RangeCount;
			this.AdjustPhaseCount(phaseCount: phases);

			this.AdjustPhaseTiming(function: resultRampFunction);

			this.SetDefinitionParameter(key: PhysicalParameter.AccelerationTime, value: accelerationTime);
			this.SetDefinitionParameter(key: PhysicalParameter.DecelerationTime, value: decelerationTime);
			this.SetDefinitionParameter(key: PhysicalParameter.Distance, value: distance);
			this.SetDefinitionParameter(key: PhysicalParameter.Speed, value: speed);
		}

		protected override void IngestParameters(ParameterBag parameters)
		{
			if (!parameters.ContainsKey(key: PhysicalParameter.AccelerationTime))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a acceleration time value");

			if (!parameters.ContainsKey(key: PhysicalParameter.DecelerationTime))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a deceleration time value");

			if (!parameters.ContainsKey(key: PhysicalParameter.Distance))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a distance value");

			if (!parameters.ContainsKey(key: PhysicalParameter.Speed))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a speed value");

			_ = parameters.TryGetValue(key: PhysicalParameter.AccelerationTime, value: out ParameterBag.ParameterItem accelerationTimeItem);
			_ = parameters.TryGetValue(key: PhysicalParameter.DecelerationTime, value: out ParameterBag.ParameterItem decelerationTimeItem);
			_ = parameters.TryGetValue(key: PhysicalParameter.Distance, value: out ParameterBag.ParameterItem distanceItem);
			_ = parameters.TryGetValue(key: PhysicalParameter.Speed, value: out ParameterBag.ParameterItem speedItem);

			MotionTransferData.AccelerationTime = accelerationTimeItem;
			MotionTransferData.DecelerationTime = decelerationTimeItem;
			MotionTransferData.Distance = distanceItem;
			MotionTransferData.Speed = speedItem;
		}
	}

	internal class LinearSpeedRampWithTotalTime : DynamicsMovement
	{
		public LinearSpeedRampWithTotalTime(Profile profile)
			: base(MovementGroup.Template, MovementType.LinearSpeedRampWithTotalTime, profile) { }

		public override void ResetToDefault()
		{
			InitializeParameter(key: PhysicalParameter.AccelerationTime, value: 1);
			InitializeParameter(key: PhysicalParameter.DecelerationTime, value: 1);
			InitializeParameter(key: PhysicalParameter.Time, value: 3);
			InitializeParameter(key: PhysicalParameter.Speed, value: 1);
		}

		protected override void Calculate()
		{
			var totalTime = MotionTransferData.Time;
			var speed = MotionTransferData.Speed;
			var accelerationTime = MotionTransferData.AccelerationTime;
			var decelerationTime = MotionTransferData.DecelerationTime;

			// Time left at constant speed. With total 3 and ramp times 1 and 1 this is 1; a
			// negative value means the ramps do not fit into the total time.
			var rampConstantTime = totalTime - (accelerationTime + decelerationTime);

			// Definition parameters are stored before validation, so they hold the input even when
			// the throw below follows.
			this.SetDefinitionParameter(key: PhysicalParameter.AccelerationTime, value: MotionTransferData.AccelerationTime);
			this.SetDefinitionParameter(key: PhysicalParameter.DecelerationTime, value: MotionTransferData.DecelerationTime);
			this.SetDefinitionParameter(key: PhysicalParameter.Time, value: MotionTransferData.Time);
			this.SetDefinitionParameter(key: PhysicalParameter.Speed, value: MotionTransferData.Speed);

			if (rampConstantTime < 0)
				throw new InvalidProfileDataException(message: "Invalid time data") { InvalidMovement = this };

			var dynamicsTimeRange = new ValueRange(0, double.PositiveInfinity);
			var useDirectionDependentResolving = this.Profile.TypeOfApplication.IsLinear();

			var resultRampFunction = new RangedFunction();

			var constantAcceleration = speed / accelerationTime;
			_ = resultRampFunction.Define(x: 0, function: new ConstantFunction(y: constantAcceleration));
			// With no time left for constant speed, that range is left out and the ramp has two
			// phases instead of three.
			if (rampConstantTime > 0)
			{
				_ = resultRampFunction.Define(x: accelerationTime, function: new ConstantFunction(y: 0));
			}
			var constantDeceleration = -speed / decelerationTime;
			_ = resultRampFunction.Define(x: accelerationTime + rampConstantTime, function: new ConstantFunction(y: constantDeceleration));
			_ = resultRampFunction.Close(x: totalTime);

			this.motionDynamics = new MotionDynamics(
														useDirectionDependentResolving: useDirectionDependentResolving,
														function: resultRampFunction, motionRoot: MotionParameter.Acceleration);

			var phases = resultRampFunction.RangeCount;
			this.AdjustPhaseCount(phaseCount: phases);

			this.AdjustPhaseTiming(function: resultRampFunction);
		}

		protected override void IngestParameters(ParameterBag parameters)
		{
			if (!parameters.ContainsKey(key: PhysicalParameter.AccelerationTime))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a acceleration time value");

			if (!parameters.ContainsKey(key: PhysicalParameter.DecelerationTime))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a deceleration time value");

			if (!parameters.ContainsKey(key: PhysicalParameter.Time))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a time value");

			if (!parameters.ContainsKey(key: PhysicalParameter.Speed))
				throw new ArgumentOutOfRangeException(paramName: nameof(parameters), message: "parameters must contain a speed value");

			_ = parameters.TryGetValue(key: PhysicalParameter.AccelerationTime, value: out ParameterBag.ParameterItem accelerationTimeItem);
			_ = parameters.TryGetValue(key: PhysicalParameter.DecelerationTime, value: out ParameterBag.ParameterItem decelerationTimeItem);
			_ = parameters.TryGetValue(key: PhysicalParameter.Time, value: out ParameterBag.ParameterItem timeItem);
			_ = parameters.TryGetValue(key: PhysicalParameter.Speed, value: out ParameterBag.ParameterItem speedItem);

			MotionTransferData.AccelerationTime = accelerationTimeItem;
			MotionTransferData.DecelerationTime = decelerationTimeItem;
			MotionTransferData.Time = timeItem;
			MotionTransferData.Speed = speedItem;
		}
	}
}
