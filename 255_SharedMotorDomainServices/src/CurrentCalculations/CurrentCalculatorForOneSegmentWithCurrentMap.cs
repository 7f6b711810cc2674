/*
 * Computes a motor current by trilinear interpolation in a current map keyed by terminal voltage,
 * speed and torque. The constructor uses PrepareCurrentsMap to turn the flat point list into three
 * nested sorted dictionaries once. GetCurrentForSegment brackets the fixed terminal voltage,
 * CalcCurrent4Voltage brackets the speed and CalcCurrent4Speed brackets the torque. Each level
 * uses FindInterpolationValuesFromDict to pick neighbouring keys and InterpolateCurrents to blend
 * two results. A value outside a map axis is clamped to the nearest edge key rather than
 * extrapolated, and a null at any level comes back as a null current.
 */
using Shared.Motor.DomainModel.CurrentMap;
using Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainServices.CurrentCalculations
{
    // Compare with C10M_CalculateCurrent_Map for input values (also for pre and post calculation from hydra)
    public class CurrentCalculatorForOneSegmentWithCurrentMap : ICurrentCalculatorForOneSegment
    {
        /// <summary>
        /// Fixed for the instance; every lookup brackets this one voltage, so a calculator serves a
        /// single terminal voltage.
        /// </summary>
        private readonly double _terminalVoltage;

        //     voltage   speed   torque  current
        private readonly SortedDoubleComparerDictionary<SortedDoubleComparerDictionary<SortedDoubleComparerDictionary<double>>> _currentMap4Voltages;

        /// <summary>
        /// The map is built eagerly, and PrepareCurrentsMap throws on an empty list, so a bad point
        /// list fails here rather than in later lookups.
        /// </summary>
        public CurrentCalculatorForOneSegmentWithCurrentMap(double terminalVoltage, List<CurrentPointInCurrentMap> currentMap)
        {
            if (currentMap == null)
                throw new ArgumentNullException(nameof(currentMap));

            _terminalVoltage = terminalVoltage;
            _currentMap4Voltages = PrepareCurrentsMap(currentMap);
        }

        /// <summary>
        /// Returns null when no voltage key exists, when the bracketing keys come out unordered, or
        /// when a needed voltage level yields no current. With voltage keys 400 and 690 and a
        /// terminal voltage of 500, both levels are evaluated at the same speed and torque and
        /// blended with factor (500-400)/(690-400) ≈ 0.345.
        /// </summary>
        public double? GetCurrentForSegment(double loadSpeedSigned, double loadTorqueSigned, bool isTorqueOff)
        {
            if (_currentMap4Voltages == null)
                throw new ArgumentException("No internal current map available!");

            //vectors for current map has to be positive
            var loadSpeedAbsolute = Math.Abs(loadSpeedSigned);
            var loadTorqueAbsolute = Math.Abs(loadTorqueSigned);

            //Find available terminal voltage levels || // FIND Nearest Current Voltage
            var terminalVoltages = FindInterpolationValuesFromDict(_terminalVoltage, _currentMap4Voltages);
            // A null lower key only comes from an empty dictionary, since
            // FindInterpolationValuesFromDict otherwise clamps to an edge key.
            if (terminalVoltages.Item1 == null)
                return null;

            var curTerminalVoltageLower = terminalVoltages.Item1;
            var curTerminalVoltageHigher = terminalVoltages.Item2;

            var doInterpolationForVoltages = false;
            if (curTerminalVoltageHigher != null)
            {
                // Catches keys enumerated out of ascending order; InterpolateCurrents would
                // otherwise throw on a reversed or zero-width bracket.
                if (curTerminalVoltageHigher <= curTerminalVoltageLower)
                    return null;

                doInterpolationForVoltages = true;
            }

            // current for voltage low
            _currentMap4Voltages.TryGetValue(curTerminalVoltageLower.Value, out var dictSpeed2VolLower);
            var currentsSpeedOrTorqueDependent4Lower = CalcCurrent4Voltage(dictSpeed2VolLower, loadSpeedAbsolute, loadTorqueAbsolute);

            // With no higher voltage (exact match or clamped to an edge), the lower level's result
            // is returned as is, null included.
            var currentsSpeedOrTorqueDependent = currentsSpeedOrTorqueDependent4Lower;
            if (doInterpolationForVoltages)
            {
                _currentMap4Voltages.TryGetValue(curTerminalVoltageHigher.Value, out var dictSpeed2VolHigher);
                var currentsSpeedOrTorqueDependent4Higher = CalcCurrent4Voltage(dictSpeed2VolHigher, loadSpeedAbsolute, loadTorqueAbsolute);

                if (currentsSpeedOrTorqueDependent4Lower == null || currentsSpeedOrTorqueDependent4Higher == null)
                    return null;
                // calc current for voltage
                currentsSpeedOrTorqueDependent = InterpolateCurrents(currentsSpeedOrTorqueDependent4Lower.Value,
                    currentsSpeedOrTorqueDependent4Higher.Value, _terminalVoltage,
                    curTerminalVoltageLower.Value, curTerminalVoltageHigher.Value);
            }

            return currentsSpeedOrTorqueDependent;
        }

        /// <summary>
        /// Same bracketing pattern one axis down: the speed is bracketed in the per-voltage
        /// dictionary, and CalcCurrent4Speed evaluates each bracketing speed's torque table before
        /// the results are blended by speed. A null or empty dictionary, or a null from either
        /// speed level, gives null.
        /// </summary>
        public double? CalcCurrent4Voltage(SortedDoubleComparerDictionary<SortedDoubleComparerDictionary<double>> dictSpeed2Val, double speed, double torque)
        {
            if (dictSpeed2Val == null)
                return null;

            //find nearest speed value   
            var speedLowerHigher = FindInterpolationValuesFromDict(speed, dictSpeed2Val);
            if (speedLowerHigher.Item1 == null)
                return null;

            var curSpeedLower = speedLowerHigher.Item1;
            var speedHigher = speedLowerHigher.Item2;

            var doInterpolationForSpeeds = false;
            if (speedHigher != null)
            {
                if (speedHigher <= curSpeedLower)
                    return null;

                doInterpolationForSpeeds = true;
            }

            // current for speed low
            dictSpeed2Val.TryGetValue(curSpeedLower.Value, out var dictTorque2CurLower);
            var currentsSpeedDependent4Lower = CalcCurrent4Speed(dictTorque2CurLower, torque);

            var currentTorqueDependent = currentsSpeedDependent4Lower;
            if (doInterpolationForSpeeds)
            {
                dictSpeed2Val.TryGetValue(speedHigher.Value, out var dictTorque2CurHigher);
                var currentsSpeedDependent4Higher = CalcCurrent4Speed(dictTorque2CurHigher, torque);

                if (currentsSpeedDependent4Lower == null || currentsSpeedDependent4Higher == null)
                    return null;

                currentTorqueDependent = InterpolateCurrents(currentsSpeedDependent4Lower.Value,
                    currentsSpeedDependent4Higher.Value, speed, curSpeedLower.Value, speedHigher.Value);
            }
            return currentTorqueDependent;
        }

        /// <summary>
        /// Innermost level: brackets the torque and blends the two stored currents. The bracketing
        /// keys come from this dictionary, so the indexer reads find them. Example: torques 10 and
        /// 20 with currents 4 and 8 at torque 12.5 give factor 0.25 and current 4·0.75 + 8·0.25 =
        /// 5.
        /// </summary>
        public double? CalcCurrent4Speed(SortedDoubleComparerDictionary<double> dictTorque2Current, double torque)
        {
            if (dictTorque2Current == null)
                return null;

            //find nearest torque value   
            var torqueLowerHigher = FindInterpolationValuesFromDict(torque, dictTorque2Current);
            if (torqueLowerHigher.Item1 == null)
                return null;

            var currentTorqueLower = torqueLowerHigher.Item1;
            var currentTorqueHigher = torqueLowerHigher.Item2;

            var doInterpolationTorque = false;
            if (currentTorqueHigher != null)
            {
                if (currentTorqueHigher <= currentTorqueLower)
                    return null;

                doInterpolationTorque = true;
            }

            var currentTorqueLowerVal = dictTorque2Current[currentTorqueLower.Value];
            double? currentTorqueDependent = currentTorqueLowerVal;

            if (doInterpolationTorque)
            {
                var currentTorqueHigherVal = dictTorque2Current[currentTorqueHigher.Value];

                currentTorqueDependent = InterpolateCurrents(currentTorqueLowerVal, currentTorqueHigherVal, torque,
                    currentTorqueLower.Value, currentTorqueHigher.Value);
            }
            return currentTorqueDependent;
        }

        /// <summary>
        /// Returns the (lower, higher) keys that bracket baseValue, assuming the dictionary
        /// enumerates its keys in ascending order. An exact match gives (baseValue, null), and a
        /// value between keys gives both. A value below or above every key gives only the nearest
        /// edge key as lower, and an empty dictionary gives (null, null). Keys 100, 200, 300: 150
        /// gives (100, 200), 50 gives (100, null), 350 gives (300, null).
        /// </summary>
        public static Tuple<double?, double?> FindInterpolationValuesFromDict<T>(double baseValue, SortedDoubleComparerDictionary<T> dict)
        {
            double? baseLower = null;
            double? baseHigher = null;

            if (dict == null)
                throw new ArgumentNullException(nameof(dict));

            // On an exact hit the input value itself is returned, not the stored key; callers look
            // it up with the same comparer that matched it here.
            if (dict.ContainsKey(baseValue))
                baseLower = baseValue;
            else
            {
                foreach (var baseValDouble in dict)
                {
                    if (baseValDouble.Key > baseValue)
                    {
                        baseHigher = baseValDouble.Key;
                        break;
                    }
                    // Every key not above baseValue overwrites baseLower, so it ends as the
                    // largest such key.
                    baseLower = baseValDouble.Key;
                }

                //when no higher or lower found -> return null
                //higher and not lower value is possible
                if (baseHigher != null || baseLower != null)
                {
                    // Only one side found: a lone higher key (value below the map) is moved to
                    // lower so callers use that edge entry unchanged; a lone lower key (value
                    // above the map) is already in place.
                    if (baseHigher == null || baseLower == null)
                    {
                        if (baseHigher != null)
                        {
                            baseLower = baseHigher;
                            baseHigher = null;
                        }
                    }
                }
            }
            return new Tuple<double?, double?>(baseLower, baseHigher);
        }

        /// <summary>
        /// Linear blend current1·(1−f) + current2·f with f =
        /// (baseVal−baseValLower)/(baseValHigher−baseValLower), so f is 0 at the lower key and 1 at
        /// the higher one. It throws ArgumentException for a zero-width bracket, a base value
        /// outside the bracket, or negative currents or keys, all judged with the tolerant Double
        /// comparisons.
        /// </summary>
        public static double InterpolateCurrents(double current1, double current2, double baseVal, double baseValLower, double baseValHigher)
        {
            if (Double.IsEqual(baseValLower, baseValHigher))
                throw new ArgumentException(nameof(baseValLower));
            if (Double.IsLower(baseVal, baseValLower) || Double.IsGreater(baseVal, baseValHigher))
                throw new ArgumentException(nameof(baseVal));

            if (Double.IsLower(current1, 0) || Double.IsLower(current2, 0))
                throw new ArgumentException("current1 or current2");
            if (Double.IsLower(baseValLower, 0) || Double.IsLower(baseValHigher, 0))
                throw new ArgumentException("baseValLower or baseValHigher");

            // A bracket of 1000 to 2000 with base 1250 gives f = 0.25; currents 20 and 40 then
            // give 15 + 10 = 25.
            var vFactor = ((baseVal - baseValLower) / (baseValHigher - baseValLower));

            var pS1 = current1 * (1 - vFactor);
            var pS2 = current2 * vFactor;
            return pS1 + pS2;
        }

        /// <summary>
        /// Groups the points into voltage → speed → torque → current dictionaries, creating inner
        /// levels the first time a voltage or speed appears. A repeated voltage, speed and torque
        /// triple overwrites the earlier current, so the last such point in the list wins. A null
        /// or empty list throws ArgumentNullException.
        /// </summary>
        public static SortedDoubleComparerDictionary<SortedDoubleComparerDictionary<SortedDoubleComparerDictionary<double>>> PrepareCurrentsMap(List<CurrentPointInCurrentMap> currentsAsList)
        {
            if (currentsAsList == null || 0 >= currentsAsList.Count)
                throw new ArgumentNullException(nameof(currentsAsList));

            var currentsMap = new SortedDoubleComparerDictionary<SortedDoubleComparerDictionary<SortedDoubleComparerDictionary<double>>>();
            foreach (var item in currentsAsList)
            {
                var voltage = item.Voltage;
                var speed = item.Speed;
                var torque = item.Torque;
                var current = item.Current;

                if (currentsMap.TryGetValue(voltage, out var curVoltageDict))
                {
                    if (curVoltageDict.TryGetValue(speed, out var curSpeedDict))
                        curSpeedDict[torque] = current;
                    else
                    {
                        var torque2Current = new SortedDoubleComparerDictionary<double> { { torque, current } };
                        curVoltageDict[speed] = torque2Current;
                    }
                }
                else
                {
                    var torque2Current = new SortedDoubleComparerDictionary<double> { { torque, current } };

                    var dictSpeed = new SortedDoubleComparerDictionary<SortedDoubleComparerDictionary<double>>
                        {{speed, torque2Current}};
                    curVoltageDict = dictSpeed;

                    currentsMap[voltage] = curVoltageDict;
                }
            }
            return currentsMap;
        }
    }

}
