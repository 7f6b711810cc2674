/*
 * Turns a constant speed and torque into a load cycle with one steady segment and one default
 * significance entry. Friction is set to zero and the given motor-side inertia is carried over.
 */
using System;
using System.Collections.Generic;

using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;


namespace Shared.Load.DomainServices.Helpers;

public static class ConstantLoadHelpers
{
    public static LoadCycleData CalculateLoadCycleData(double additionalInertiaMotorSide, ConstantLoadData constantLoadData)
    {
        // Throws before anything is built if the data is null.
        ArgumentNullException.ThrowIfNull(constantLoadData, nameof(constantLoadData));

        var result = new LoadCycleData { Load = new DomainModel.LoadCycle.DomainObjects.Load { AdditionalInertiaMotorSide = additionalInertiaMotorSide, FrictionInBreak = 0 } };
        var loadSegments = new List<LoadSegment>(1);
        // Divides speed by 60, so 1500 gives 25; a speed that Double.IsEqual matches to zero
        // becomes NaN, not 0.
        var speedInHz = !Double.IsEqual(constantLoadData.Speed, 0) ? constantLoadData.Speed / 60.0 : double.NaN;
        // Zero or negative torque becomes NaN.
        var torqueInNm = Double.IsLowerOrEqual(constantLoadData.Torque, 0) ? double.NaN : constantLoadData.Torque;
        // Start and end speed match and both accelerations are zero, so the segment runs at steady
        // speed and torque for a fixed duration of 100.
        var loadSegment = new LoadSegment
        {
            Duration = 100, StartSpeed = speedInHz, EndSpeed = speedInHz, StartEffect = torqueInNm, EndEffect = torqueInNm, StartEffectStatic = torqueInNm,
            EndEffectStatic = torqueInNm, StartAcceleration = 0, EndAcceleration = 0, PauseType = PauseType.Motoring, MaxInertia = 0, AccelRun = 0
        };
        loadSegments.Add(loadSegment);
        result.Load.LoadSegments = loadSegments;

        var significancesList = new List<Significances>(1);
        var constantSpeedSignificance = new Significances();
        significancesList.Add(constantSpeedSignificance);
        result.Load.Significances = significancesList;
        return result;
    }
}
