/*
 * Turns a load characteristic description into named point sets of torque over speed.
 * CreateLoadCharacteristicCurves picks a base and an overload torque function by characteristic
 * type. Each function comes from a per-type builder that returns null when an input is missing or
 * fails the validation helpers, and is then limited to a speed range. Each additional load point
 * becomes a constant function on a zero-width range at its own speed. GetRasterizedValues samples
 * every function through the physics rasterizer, using speed as the time axis, and the samples are
 * stored under the name of the matching curve enum value.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Polynomials;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Dynamics;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Dynamics.Rasterizing;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;
using Double = Siemens.Sizer.Significance.Compare.Double;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Common.DomainServices.Commons.LoadCalculations
{
    /// <summary>
    /// Has no fields, so an instance keeps no state between calls and every method works only on
    /// its arguments.
    /// </summary>
    public class CurveCalculator
    {
        /// <summary>
        /// OverloadTorqueAtMaxLoadSpeed == TorqueAtMaxLoadSpeed, but it does not matter if we call method
        /// CreateOverloadCharacteristicFunction() <see cref="CreateOverloadCharacteristicFunction"/> with OverloadTorqueAtMaxLoadSpeed
        /// or with TorqueAtMaxLoadSpeed because a type II characteristic is always constant in this calculation
        /// and we do not use the individual values for OverloadTorqueAtMaxLoadSpeed or TorqueAtMaxLoadSpeed.
        /// </summary>
        public Dictionary<string, ICollection<CurvePoint2D>> CreateLoadCharacteristicCurves(LoadCharacteristicData characteristicData)
        {
            // Keys are the ToString names of the curve enum values, and an entry is added only
            // when its function or point list exists, so callers must check for a key before
            // reading it.
            var ret = new Dictionary<string, ICollection<CurvePoint2D>>();

            // With OnlyLoadPoints neither characteristic curve is built, and only the additional
            // load points can appear in the result.
            if (characteristicData.CharacteristicType != CharacteristicType.OnlyLoadPoints)
            {
                // The wrappers' nullable values go in unchecked; a missing one makes the builder
                // return null, so the curve is simply left out.
                var baseFunction = CreateBaseCharacteristicFunction(characteristicData.MinLoadSpeed.Value, characteristicData.MaxLoadSpeed.Value, characteristicData.CornerLoadSpeed.Value, characteristicData.BaseLoadTorque.Value, characteristicData.CharacteristicType);
                if (baseFunction != null)
                {
                    ret.Add(CharacteristicCurve.BaseLoadCharacteristic.ToString(), GetRasterizedValues(baseFunction));
                }

                // The base torque is passed as well so that the overload builders can reject
                // overload torques that are not above it.
                var overLoadFunction = CreateOverloadCharacteristicFunction(
                    characteristicData.MinLoadSpeed.Value,
                    characteristicData.MaxLoadSpeed.Value,
                    characteristicData.CornerLoadSpeed.Value,
                    characteristicData.OverloadTorqueAtCornerLoadSpeed.Value,
                    characteristicData.OverloadTorqueAtMaxLoadSpeed.Value,
                    characteristicData.CharacteristicType,
                    characteristicData.BaseLoadTorque.Value);

                if (overLoadFunction != null)
                {
                    ret.Add(CharacteristicCurve.OverloadCharacteristic.ToString(), GetRasterizedValues(overLoadFunction));
                }
            }

            // Null only when the list is empty. A non-empty list in which no point qualifies still
            // adds the key, with an empty collection.
            var overloadPoints = this.CreateOverloadPoints(characteristicData.AdditionalLoadPoints);
            if (overloadPoints != null)
            {
                var points = new List<CurvePoint2D>();

                foreach (var point in overloadPoints)
                {
                    // The samples of all points are appended into one flat list in the order of
                    // the source list, with no separator between points.
                    points.AddRange(GetRasterizedValues(point));
                }

                ret.Add(CharacteristicCurve.OverloadPoints.ToString(), points);
            }

            var baseLoadPoints = CreateBaseLoadPoints(characteristicData.AdditionalLoadPoints);
            if (baseLoadPoints != null)
            {
                var points = new List<CurvePoint2D>();

                foreach (var point in baseLoadPoints)
                {
                    points.AddRange(GetRasterizedValues(point));
                }

                ret.Add(CharacteristicCurve.BaseLoadPoints.ToString(), points);
            }

            return ret;
        }


        private IEnumerable<SteadyFunction> CreateBaseLoadPoints(AdditionalLoadPointList additionalLoadPoints)
        {
            // An empty list gives null, which makes the caller skip the BaseLoadPoints key
            // entirely.
            if (!additionalLoadPoints.Any())
            {
                return null;
            }

            // A point is used only if it has both a base torque and a speed and reports IsValid;
            // points with just an overload torque are left to CreateOverloadPoints.
            var basePoints = additionalLoadPoints.Where(x => x.BaseLoadTorque.Value.HasValue && x.LoadSpeed.Value.HasValue && x.IsValid);

            var loadPoints = new List<SteadyFunction>();

            foreach (var basePoint in basePoints)
            {
                // Start and end are the same speed, so the constant torque is defined at that
                // single speed and the rasterizer samples it only there.
                ValueRange valueRange = new ValueRange(basePoint.LoadSpeed.Value.Value, basePoint.LoadSpeed.Value.Value);

                SteadyFunction nm = new ConstantFunction(basePoint.BaseLoadTorque.Value.Value);
                nm = nm.DefineRangeX(valueRange);

                loadPoints.Add(nm);
            }

            return loadPoints;
        }


        private IEnumerable<SteadyFunction> CreateOverloadPoints(AdditionalLoadPointList additionalLoadPoints)
        {
            if (!additionalLoadPoints.Any())
            {
                return null;
            }

            // Same filter as for base points, but the point must carry an overload torque instead
            // of a base torque.
            var overloadPoints = additionalLoadPoints.Where(x => x.LoadSpeed.Value.HasValue && x.OverloadTorque.Value.HasValue && x.IsValid);

            var loadPoints = new List<SteadyFunction>();
            foreach (var overloadPoint in overloadPoints)
            {
                ValueRange valueRange = new ValueRange(overloadPoint.LoadSpeed.Value.Value, overloadPoint.LoadSpeed.Value.Value);

                SteadyFunction nm = new ConstantFunction(overloadPoint.OverloadTorque.Value.Value);
                nm = nm.DefineRangeX(valueRange);

                loadPoints.Add(nm);
            }

            return loadPoints;
        }


        /// <summary>
        /// Samples a function by treating its x range as the time range of a one-quantity dynamics
        /// system. It returns (speed, torque) pairs in snapshot order, and the function must
        /// already have a defined x range.
        /// </summary>
        internal ICollection<CurvePoint2D> GetRasterizedValues(SteadyFunction rasterizableFunction)
        {
            var ret = new List<CurvePoint2D>();
            // Speed is used as time here. The functions built in this class have DefineRangeX
            // applied before they reach this method.
            var system = new PhysicalDynamics { TimeRange = rasterizableFunction.DefinedRangeX };
            system.Bind(Physical.Torque, rasterizableFunction);
            var rasterizer = new Rasterizer(system);
            rasterizer.Rasterize();
            foreach (var snapshot in rasterizer.Snapshots)
            {
                var time = snapshot.Time;
                // Torque is read back through the bound system at each snapshot time, so each
                // point's x is the speed and its y is the torque there.
                var torque = system[Physical.Torque].GetY(time);
                ret.Add(new CurvePoint2D(time, torque));
            }

            return ret;
        }


        /// <summary>
        /// The per-type builders get the overload torques as their main torque and the base torque
        /// only for validation. The result is null for unsupported types or invalid input;
        /// otherwise it is ranged from the lowest speed to maxLoadSpeed.
        /// </summary>
        internal SteadyFunction CreateOverloadCharacteristicFunction(double? minLoadSpeed, double? maxLoadSpeed, double? cornerLoadSpeed, double? torqueAtCornerSpeed, double? torqueAtMaxSpeed, CharacteristicType characteristicType, double? baseLoadTorque)
        {
            SteadyFunction overloadFunction = null;

            // Linear and square characteristics start at zero speed; constant torque and constant
            // power start at minLoadSpeed (0 if it is null).
            var lowestLoadSpeed = 0d;
            // Any other type, such as OnlyLoadPoints, matches no case and leaves the function
            // null.
            switch (characteristicType)
            {
                case CharacteristicType.LinearTorque:
                    overloadFunction = LinearTorqueCharacteristic(maxLoadSpeed, torqueAtMaxSpeed, baseLoadTorque);
                    break;
                case CharacteristicType.SquareTorque:
                    overloadFunction = SquareTorqueCharacteristic(maxLoadSpeed, torqueAtMaxSpeed, baseLoadTorque);
                    break;
                case CharacteristicType.ConstantTorque:
                    overloadFunction = ConstantTorqueCharacteristic(torqueAtMaxSpeed, maxLoadSpeed, minLoadSpeed, baseLoadTorque);
                    lowestLoadSpeed = minLoadSpeed.GetValueOrDefault();
                    break;
                case CharacteristicType.ConstantPower:
                    overloadFunction = ConstantPowerFunction(minLoadSpeed, maxLoadSpeed, cornerLoadSpeed, torqueAtCornerSpeed, torqueAtMaxSpeed, baseLoadTorque);
                    lowestLoadSpeed = minLoadSpeed.GetValueOrDefault();
                    break;
            }

            // Every builder returns null when maxLoadSpeed is missing, so this branch is skipped
            // only when nothing was built; the null-conditional call covers builders that failed
            // validation.
            if (maxLoadSpeed != null)
            {
                var valueRange = new ValueRange(lowestLoadSpeed, maxLoadSpeed.Value);
                overloadFunction = overloadFunction?.DefineRangeX(valueRange);
            }

            return overloadFunction;
        }


        /// <summary>
        /// Works like the overload variant, but takes a plain Enum. A value of any other enum type
        /// skips the switch and yields null.
        /// </summary>
        internal SteadyFunction CreateBaseCharacteristicFunction(double? minLoadSpeed, double? maxLoadSpeed, double? cornerLoadSpeed, double? baseLoadTorque, Enum characteristicType)
        {
            SteadyFunction baseFunction = null;

            var lowestLoadSpeed = 0d;
            if (characteristicType is CharacteristicType)
            {
                switch (characteristicType)
                {
                    case CharacteristicType.LinearTorque:
                        baseFunction = LinearTorqueCharacteristic(maxLoadSpeed, baseLoadTorque);
                        break;
                    case CharacteristicType.SquareTorque:
                        baseFunction = SquareTorqueCharacteristic(maxLoadSpeed, baseLoadTorque);
                        break;
                    case CharacteristicType.ConstantTorque:
                        baseFunction = ConstantTorqueCharacteristic(baseLoadTorque, maxLoadSpeed, minLoadSpeed);
                        lowestLoadSpeed = minLoadSpeed.GetValueOrDefault();
                        break;
                    case CharacteristicType.ConstantPower:
                        baseFunction = ConstantPowerFunction(minLoadSpeed, maxLoadSpeed, cornerLoadSpeed, baseLoadTorque);
                        lowestLoadSpeed = minLoadSpeed.GetValueOrDefault();
                        break;
                }
            }

            if (maxLoadSpeed != null)
            {
                var valueRange = new ValueRange(lowestLoadSpeed, maxLoadSpeed.Value);
                baseFunction = baseFunction?.DefineRangeX(valueRange);
            }

            return baseFunction;
        }


        /// <summary>
        /// Gives a flat torque of maxTorque. This requires positive maxLoadSpeed, non-negative
        /// torque and maxLoadSpeed ≥ minLoadSpeed; if baseLoadTorque is given, it must pass the
        /// same checks and maxTorque must be strictly above it.
        /// </summary>
        internal SteadyFunction ConstantTorqueCharacteristic(double? maxTorque, double? maxLoadSpeed, double? minLoadSpeed, double? baseLoadTorque = null)
        {
            return !maxTorque.HasValue || !maxLoadSpeed.HasValue || !minLoadSpeed.HasValue || AreConstantTorqueInputsInvalid(maxLoadSpeed.Value, minLoadSpeed.Value, maxTorque.Value, baseLoadTorque) ? null : new ConstantFunction(maxTorque.Value);
        }


        internal SteadyFunction SquareTorqueCharacteristic(double? maxLoadSpeed, double? maxTorque, double? baseLoadTorque = null)
        {
            if (!maxLoadSpeed.HasValue || !maxTorque.HasValue ||
                AreSquareOrLinearTorqueInputsInvalid(maxLoadSpeed.Value, maxTorque.Value, baseLoadTorque))
            {
                return null;
            }
            // Quadratic coefficient chosen from the top point, e.g. maxTorque 100 at maxLoadSpeed
            // 10 gives a = 100 / 10² = 1.
            var a = maxTorque.Value / Math.Pow(maxLoadSpeed.Value, 2);

            return new PolynomialFunction(new [] {0, 0, a,});
        }


        internal SteadyFunction LinearTorqueCharacteristic(double? maxLoadSpeed, double? maxTorque, double? baseLoadTorque = null)
        {
            // Slope is maxTorque / maxLoadSpeed, e.g. 50 at 1000 gives 0.05. Validation is shared
            // with the square characteristic.
            return !maxLoadSpeed.HasValue || !maxTorque.HasValue || AreSquareOrLinearTorqueInputsInvalid(maxLoadSpeed.Value, maxTorque.Value, baseLoadTorque) ? null : new LinearFunction(maxTorque.Value / maxLoadSpeed.Value);
        }


        /// <summary>
        /// Base constant-power curve: constant baseLoadTorque from minLoadSpeed to cornerLoadSpeed,
        /// then falling as 1/speed up to maxLoadSpeed, with the order min ≤ corner ≤ max enforced
        /// by validation.
        /// </summary>
        internal SteadyFunction ConstantPowerFunction(double? minLoadSpeed, double? maxLoadSpeed, double? cornerLoadSpeed, double? baseLoadTorque)
        {
            if (!minLoadSpeed.HasValue || !maxLoadSpeed.HasValue || !cornerLoadSpeed.HasValue
                || !baseLoadTorque.HasValue || AreConstantPowerInputsInValid(baseLoadTorque.Value, maxLoadSpeed.Value, minLoadSpeed.Value, cornerLoadSpeed.Value))
            {
                return null;
            }

            // Torque × speed stays at baseLoadTorque × cornerLoadSpeed. For example, base 100 and
            // corner 1000 give 100 at speed 1000 and 50 at speed 2000, so the curve joins the
            // constant part without a step.
            Func<double, double> generatingFunction = x => baseLoadTorque.Value * cornerLoadSpeed.Value / x;

            return ConstantPowerFunctions(minLoadSpeed.Value, maxLoadSpeed.Value, cornerLoadSpeed.Value, baseLoadTorque.Value, generatingFunction);
        }


        /// <summary>
        /// Overload constant-power curve. The power (torque × speed) runs linearly from
        /// cornerLoadSpeed × torqueAtCornerSpeed to maxLoadSpeed × torqueAtMaxSpeed, and torque is
        /// that power divided by speed.
        /// </summary>
        internal SteadyFunction ConstantPowerFunction(double? minLoadSpeed, double? maxLoadSpeed, double? cornerLoadSpeed, double? torqueAtCornerSpeed, double? torqueAtMaxSpeed, double? baseLoadTorque)
        {
            if (!minLoadSpeed.HasValue
                || !maxLoadSpeed.HasValue
                || !cornerLoadSpeed.HasValue
                || !torqueAtCornerSpeed.HasValue
                || !torqueAtMaxSpeed.HasValue
                || !baseLoadTorque.HasValue
                || AreOverLoadedConstantPowerInputsInvalid(maxLoadSpeed.Value, minLoadSpeed.Value, cornerLoadSpeed.Value, torqueAtCornerSpeed.Value, torqueAtMaxSpeed.Value, baseLoadTorque.Value))
            {
                return null;
            }

            // When maxLoadSpeed and cornerLoadSpeed are equal, the interpolation below would
            // divide by max − corner, so a flat torqueAtMaxSpeed is returned instead.
            if (maxLoadSpeed.Value.IsVeryCloseTo(cornerLoadSpeed.Value))
                return new ConstantFunction(torqueAtMaxSpeed.Value);

            double cornerFactor = cornerLoadSpeed.Value * torqueAtCornerSpeed.Value;
            double maxFactor = maxLoadSpeed.Value * torqueAtMaxSpeed.Value;
            // Corner 1000 at 200 and max 2000 at 80 give factors 200000 and 160000. At speed 1500
            // the power is 200000 − 40000 × 0.5 = 180000, so the torque is 120. The ends reproduce
            // 200 and 80 exactly.
            Func<double, double> generatingFunction = x => (cornerFactor + (maxFactor - cornerFactor) * ((x - cornerLoadSpeed.Value) / (maxLoadSpeed.Value - cornerLoadSpeed.Value))) / x;
            return ConstantPowerFunctions(minLoadSpeed.Value, maxLoadSpeed.Value, cornerLoadSpeed.Value, torqueAtCornerSpeed.Value, generatingFunction);
        }


        /// <summary>
        /// Joins a constant torque segment and the generating formula into one function, depending
        /// on which speeds coincide.
        /// </summary>
        private static SteadyFunction ConstantPowerFunctions(double minLoadSpeed, double maxLoadSpeed, double cornerLoadSpeed, double torqueAtCornerSpeed, Func<double, double> generatingFunction)
        {
            SteadyFunction constantPart = new ConstantFunction(torqueAtCornerSpeed); // Mquer
            SteadyFunction formulaPart = new GenericFunction(generatingFunction);

            // Equality uses the aliased Double comparer, not the == operator on double.
            if (!Double.IsEqual(minLoadSpeed, maxLoadSpeed) && !Double.IsEqual(minLoadSpeed, cornerLoadSpeed))
            {
                var function = new RangedFunction();
                function.Define(minLoadSpeed, constantPart); // Constant between VorHMot and VorHKipp
                function.Define(cornerLoadSpeed, formulaPart); // Formula between VorHkipp and VorHmax
                function.Close(maxLoadSpeed);
                return function;
            }

            // If minLoadSpeed equals cornerLoadSpeed the constant segment would have no width, so
            // only the formula is returned; otherwise only the constant is returned.
            return Double.IsEqual(minLoadSpeed, cornerLoadSpeed) ? formulaPart : constantPart;
        }

        /// <summary>
        /// maxTorque must pass the speed and torque check. If baseLoadTorque is given, it must pass
        /// the same check and lie strictly below maxTorque.
        /// </summary>
        private bool AreSquareOrLinearTorqueInputsInvalid(double maxLoadSpeed, double maxTorque, double? baseLoadTorque)
        {
            return AreTorqueAndMaxLoadSpeedInvalid(maxLoadSpeed, maxTorque)
                   || (baseLoadTorque.HasValue && (AreTorqueAndMaxLoadSpeedInvalid(maxLoadSpeed, baseLoadTorque.Value) || AreOverLoadTorqueAndBaseLoadTorqueInvalid(maxTorque, baseLoadTorque.Value)));
        }

        /// <summary>
        /// The overload torques must exceed the base limits, and both torqueAtCornerSpeed and
        /// baseLoadTorque must each pass the constant-power speed-order checks.
        /// </summary>
        private bool AreOverLoadedConstantPowerInputsInvalid(double maxLoadSpeed, double minLoadSpeed, double cornerLoadSpeed, double torqueAtCornerSpeed, double torqueAtMaxSpeed, double baseLoadTorque)
        {
            return IsOverLoadTorquesInValid(baseLoadTorque, torqueAtCornerSpeed, torqueAtMaxSpeed, cornerLoadSpeed, maxLoadSpeed)
                   || AreConstantPowerInputsInValid(torqueAtCornerSpeed, maxLoadSpeed, minLoadSpeed, cornerLoadSpeed)
                   || AreConstantPowerInputsInValid(baseLoadTorque, maxLoadSpeed, minLoadSpeed, cornerLoadSpeed);
        }

        /// <summary>
        /// Same rules as the square or linear check, plus maxLoadSpeed ≥ minLoadSpeed for each
        /// torque checked.
        /// </summary>
        private bool AreConstantTorqueInputsInvalid(double maxLoadSpeed, double minLoadSpeed, double maxTorque, double? baseLoadTorque)
        {
            return (AreTorqueAndMaxMinLoadSpeedInvalid(maxLoadSpeed, maxTorque, minLoadSpeed))
                   || (baseLoadTorque.HasValue && (AreTorqueAndMaxMinLoadSpeedInvalid(maxLoadSpeed, baseLoadTorque.Value, minLoadSpeed) || AreOverLoadTorqueAndBaseLoadTorqueInvalid(maxTorque, baseLoadTorque.Value)));
        }

        /// <summary>
        /// Speed must be strictly positive, but a torque of exactly zero is accepted.
        /// </summary>
        private bool AreTorqueAndMaxLoadSpeedInvalid(double maxLoadSpeed, double baseLoadTorque)
        {
            return Double.IsLowerOrEqual(maxLoadSpeed, 0) || Double.IsLower(baseLoadTorque, 0);
        }

        private bool AreTorqueAndMaxMinLoadSpeedInvalid(double maxLoadSpeed, double baseLoadTorque, double minLoadSpeed)
        {
            return AreTorqueAndMaxLoadSpeedInvalid(maxLoadSpeed, baseLoadTorque) || Double.IsLower(maxLoadSpeed, minLoadSpeed);
        }

        /// <summary>
        /// Enforces minLoadSpeed ≤ cornerLoadSpeed ≤ maxLoadSpeed, along with positive maximum
        /// speed and non-negative torque.
        /// </summary>
        private bool AreConstantPowerInputsInValid(double baseLoadTorque, double maxLoadSpeed, double minLoadSpeed, double cornerLoadSpeed)
        {
            return AreTorqueAndMaxMinLoadSpeedInvalid(maxLoadSpeed, baseLoadTorque, minLoadSpeed)
                   || Double.IsLower(maxLoadSpeed, cornerLoadSpeed)
                   || Double.IsLower(cornerLoadSpeed, minLoadSpeed);
        }

        /// <summary>
        /// Base 100, corner 1000 and max 2000 give a threshold of 50. torqueAtMaxSpeed must then be
        /// above 50, and torqueAtCornerSpeed above 100.
        /// </summary>
        private bool IsOverLoadTorquesInValid(double baseLoadTorque, double torqueAtCornerSpeed, double torqueAtMaxSpeed, double cornerLoadSpeed, double maxLoadSpeed)
        {
            var factorToCalculateMinTorqueAtMaxLoadSpeed = baseLoadTorque * (cornerLoadSpeed / maxLoadSpeed);

            return Double.IsLowerOrEqual(torqueAtMaxSpeed, factorToCalculateMinTorqueAtMaxLoadSpeed)
                   || Double.IsLowerOrEqual(torqueAtCornerSpeed, baseLoadTorque);
        }

        /// <summary>
        /// Equal torques count as invalid, so the overload must be strictly larger than the base.
        /// </summary>
        private bool AreOverLoadTorqueAndBaseLoadTorqueInvalid(double maxTorque, double baseLoadTorque)
        {
            return Double.IsLowerOrEqual(maxTorque, baseLoadTorque);
        }

    }
}
