/*
 * Declares battery buffering queries over temperature, load and buffer time, all as ValueWithUnit:
 * closest matching configurations as string and int pairs, the available temperature and load
 * values, and minimum and maximum buffer times, each either unconstrained or under given load and
 * temperature constraints.
 */
using Cyravex.Shared.Units;
using System;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Services
{
    public interface IBatteryCalculationService
    {
        /// <summary>
        /// longServiceLife is a nullable bool defaulting to null, so callers may leave it out.
        /// </summary>
        IEnumerable<Tuple<string, int>> GetClosestMatchingConfigurations(ValueWithUnit environmentalTemperature,
        ValueWithUnit loadToBuffer, ValueWithUnit bufferTimeInMinutes, bool? longServiceLife = null);

        IEnumerable<ValueWithUnit> GetTemperatureValues();

        IEnumerable<ValueWithUnit> GetLoadValues();

        ValueWithUnit GetMinBufferTime();

        ValueWithUnit GetMinBufferTime(ValueWithUnit loadConstraint, ValueWithUnit temperatureConstraint);

        ValueWithUnit GetMaxBufferTime();

        ValueWithUnit GetMaxBufferTime(ValueWithUnit loadConstraint, ValueWithUnit temperatureConstraint, bool? longServiceLife);

        ValueWithUnit GetBufferTime(string mlfb, int count, ValueWithUnit environmentalTemperature, ValueWithUnit loadToBuffer);

        bool HasLongServiceLife(string mlfb);
    }
}
