/*
 * Builds the gear chain from a transmission's elements and its mechanical system definition, then
 * carries load segments across each gear from output to input. CreateGearList checks each
 * element's parameter values against the definition bounds, resets invalid ones to defaults, and
 * numbers the gears it creates consecutively from 0. For each segment,
 * CreateLoadDataAtGearOutputForSegment adds that gear's data slot. ApplyTransmissionKinematics
 * saves output speeds and accelerations, then multiplies them by the gear ratio.
 * ApplyTransmissionKinetics saves output effects, divides them by the ratio, reflects inertia, and
 * adds gear inertia, friction and efficiency. Kinetics reads the accelerations saved by
 * kinematics, so kinematics must run first for the same gear and segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Load.DomainServices.MechanicalSystems.Calculators.Transmissions;

public static class TransmissionCalculator
{
    public static IList<Gear> CreateGearList(Transmission transmission, MechanicalSystemDefinition mechanicalSystemDefinition)
    {
        IList<Gear> gearList = new List<Gear>();
        // With no elements or no definition, the result is an empty list rather than null.
        if (transmission?.Elements is null || mechanicalSystemDefinition is null) return gearList;

        var gearElements = transmission.Elements.CloneEnumerable().Where(a => a.GearType != TransmissionTypes.None).ToList();

        var gearDefinitions = mechanicalSystemDefinition.Gears;
        // The list position is passed to each gear as its index and later selects its entry in
        // segment.Gears. It counts only the elements that yield a gear.
        var counter = 0;
        foreach (var transmissionElement in gearElements)
        {
            // If no definition has this Index, every parameter passes validation and CreateGear
            // returns null, so the element is skipped and the counter does not advance.
            var gearDefinition = gearDefinitions?.FirstOrDefault(a => a.Index == transmissionElement.Index);

            var invalidParameters = false;
            foreach (var parameter in transmissionElement.ParameterEntries)
            {
                if (!MinMaxValidation(gearDefinition?.Parameters.FirstOrDefault(a => a.Name == parameter.Name), parameter)) invalidParameters = true;
            }

            // One out-of-range parameter resets all of the element's parameters to their defaults,
            // or to null when a parameter has no matching definition.
            if (invalidParameters)
            {
                foreach (var parameter in transmissionElement.ParameterEntries)
                {
                    var paramDef = gearDefinition?.Parameters.FirstOrDefault(a => a.Name == parameter.Name);

                    parameter.Value = paramDef?.DefaultValue;
                }
            }

            var gear = CreateGear(gearDefinition, transmissionElement, counter);
            if(gear is not null) { gearList.Add(gear); counter++; }
        }

        return gearList;
    }

    /// <summary>
    /// Returns false only when a non-null value lies outside its bounds; that value is replaced by
    /// the default first. With min 1, max 10 and value 12, the value becomes the default and the
    /// result is false.
    /// </summary>
    private static bool MinMaxValidation(ParameterDefinition parameterDefinition, TransmissionElementParameterValue parameterValue)
    {
        var valueIsNull = false;
        if (parameterDefinition is not null && parameterValue is not null)
        {
            double paramValue = 0;
            double minValue = 0;
            double maxValue = 0;

            // A null value is tested as 0. With min 1 it is out of range and receives the default,
            // but the method still returns true, so a null value never invalidates the element.
            if (parameterValue.Value.HasValue)
                paramValue = parameterValue.Value.Value;
            else
                valueIsNull = true;

            // A missing minimum becomes 0; a missing maximum leaves the value unbounded above.
            if (parameterDefinition.MinValue.HasValue)
                minValue = parameterDefinition.MinValue.Value;

            if (parameterDefinition.MaxValue.HasValue)
                maxValue = parameterDefinition.MaxValue.Value;

            if (Siemens.Sizer.Significance.Compare.Double.IsLower(paramValue, minValue) || (parameterDefinition.MaxValue.HasValue && Siemens.Sizer.Significance.Compare.Double.IsGreater(paramValue, maxValue)))
            {
                parameterValue.Value = parameterDefinition.DefaultValue;
                return valueIsNull;
            }
        }

        // A missing definition, a missing value entry or an in-range value all count as valid.
        return true;
    }

    /// <summary>
    /// The definition's Type decides, not the element's GearType, so only SimpleGear definitions
    /// produce a gear.
    /// </summary>
    public static Gear CreateGear(GearDefinition gearDefinition, ITransmissionElement transmissionElement, int index)
    {
        return gearDefinition is { Type: TransmissionTypes.SimpleGear }
            ? new Gear(transmissionElement, index) : null;
    }

    /// <summary>
    /// The Apply methods later read segment.Gears[gear.Index], so this must run for the gear on
    /// that segment before they do.
    /// </summary>
    public static void CreateLoadDataAtGearOutputForSegment(Gear gear, LoadSegment segment)
    {
        segment.Gears ??= new GearDataList();
        segment.Gears.Add(new GearData { Index = gear.Index });
    }

    public static void ApplyTransmissionKinematics(Gear gear, LoadSegment segment)
    {
        // do nothing for not prepared or empty segments
        if (segment is null) return;

        // copy actual kinematics to the gears at output
        var gearData = segment.Gears[gear.Index];
        // Output-side values are saved before scaling, so the gear data keeps the load-side
        // kinematics. For example, with ratio 5 an output speed of 100 is kept here, while the
        // segment then holds 500.
        gearData.StartSpeed = segment.StartSpeed;
        gearData.EndSpeed = segment.EndSpeed;
        gearData.StartAcceleration = segment.StartAcceleration;
        gearData.EndAcceleration = segment.EndAcceleration;

        // scale load parameters to input with transmission
        segment.StartSpeed *= gear.GearRatio;
        segment.EndSpeed *= gear.GearRatio;
        segment.StartAcceleration *= gear.GearRatio;
        segment.EndAcceleration *= gear.GearRatio;
    }

    public static void ApplyTransmissionKinetics(Gear gear, LoadSegment segment)
    {
        // do nothing for not prepared or empty segments
        if (segment is null) return;

        // copy actual kinetics to the gears at output
        var gearData = segment.Gears[gear.Index];
        gearData.StartTorque = segment.StartEffect;
        gearData.EndTorque = segment.EndEffect;
        gearData.StartTorqueStatic = segment.StartEffectStatic;
        gearData.EndTorqueStatic = segment.EndEffectStatic;
        gearData.StartEffectGravity = segment.StartEffectGravity;
        gearData.EndEffectGravity = segment.EndEffectGravity;
        gearData.StartEffectFriction = segment.StartEffectFriction;
        gearData.EndEffectFriction = segment.EndEffectFriction;

        // scale load parameters to input with transmission
        var ratio = gear.GearRatio;
        // Load inertia is reflected through the gear by the square of the ratio: 0.5 at ratio 5
        // becomes 0.02, and then the gear's own inertia is added.
        segment.MaxInertia /= Math.Pow(ratio, 2);
        segment.MaxInertia += gear.Inertia;
        segment.StartEffect /= ratio;
        segment.EndEffect /= ratio;
        segment.StartEffectStatic /= ratio;
        segment.EndEffectStatic /= ratio;
        segment.StartEffectGravity /= ratio;
        segment.StartEffectFriction /= ratio;
        segment.EndEffectFriction /= ratio;
        segment.EndEffectGravity /= ratio;

        // The regenerative and without-efficiency variants are scaled as well, so every effect
        // component refers to the input side.
        segment.StartEffectGravityRegenerative /= ratio;
        segment.EndEffectGravityRegenerative /= ratio;
        segment.StartEffectFrictionRegenerative /= ratio;
        segment.EndEffectFrictionRegenerative /= ratio;
        segment.StartEffectGravityWithoutEfficiency /= ratio;
        segment.EndEffectGravityWithoutEfficiency /= ratio;
        segment.StartEffectFrictionWithoutEfficiency /= ratio;
        segment.EndEffectFrictionWithoutEfficiency /= ratio;

        // The direction of movement selects how efficiency is applied and gives friction torque
        // its sign.
        var signOfMovement = CalculatorHelper.GetSignOfMovement(segment);
        CalculateEfficiency(gear, segment, signOfMovement);

        // calculate gear kinetics for self attraction
        var startAcceleration = segment.Gears[gear.Index].StartAcceleration.RotationToRadian() * ratio;
        var endAcceleration = segment.Gears[gear.Index].EndAcceleration.RotationToRadian() * ratio;
        // The output acceleration saved by ApplyTransmissionKinematics is converted and multiplied
        // by the ratio to give input acceleration; times the gear inertia, this gives the torque
        // needed to accelerate the gear itself.
        var startTorque = startAcceleration * gear.Inertia;
        var endTorque = endAcceleration * gear.Inertia;

        // add friction
        var frictionTorque = signOfMovement * gear.FrictionTorque;

        // Gear friction goes into every friction variant before CalculateStaticEffects runs, so
        // that step sees the updated friction values.
        segment.StartEffectFriction += frictionTorque;
        segment.EndEffectFriction += frictionTorque;
        segment.StartEffectFrictionRegenerative += frictionTorque;
        segment.EndEffectFrictionRegenerative += frictionTorque;
        segment.StartEffectFrictionWithoutEfficiency += frictionTorque;
        segment.EndEffectFrictionWithoutEfficiency += frictionTorque;

        segment = CalculatorHelper.CalculateStaticEffects(segment);

        // calculate gear kinematics and events
        segment.StartEffect += startTorque + frictionTorque;
        // The total effect receives the gear's inertia torque and its friction, so friction also
        // appears in the total, not only in the friction components.
        segment.EndEffect += endTorque + frictionTorque;

        // The pause-time adjustment runs last, once all effects for this gear are final.
        segment = CalculatorHelper.AdjustEffectsAccordingToPauseTime(segment);
    }

    /// <summary>
    /// Runs after the effects have been divided by the ratio, so efficiency acts on input-side
    /// values.
    /// </summary>
    private static void CalculateEfficiency(Gear gear, LoadSegment segment, int signOfMovement)
    {
        CalculatorHelper.ApplyEfficiency(gear.Efficiency, segment, signOfMovement);
    }
}
