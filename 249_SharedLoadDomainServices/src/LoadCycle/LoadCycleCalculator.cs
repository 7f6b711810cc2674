/*
 * Completes a load cycle's segments before use, in two passes. The first pass chains speeds from
 * segment to segment and derives accelerations. It also fills in missing inertia and end torques,
 * and keeps a brake only at standstill. The second pass adds inertia torque to the static torques.
 * LoadCalc runs the two passes on a clone in this order, since the torque pass reads the speeds
 * and inertia that the first pass settles.
 */
namespace Shared.Load.DomainServices.LoadCycle;

using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Load.DomainModel.LoadCycle.Constants;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Siemens.Sizer.Significance;

public static class LoadCycleCalculator
{
    /// <summary>
    /// Returns null for null input; otherwise returns the object from Clone with both passes
    /// applied.
    /// </summary>
    public static LoadCycleData LoadCalc(LoadCycleData loadCycle)
    {
        if (loadCycle == null)
        {
            return null;
        }

        var referableLoadCycle = loadCycle.Clone();
        AllAccelCall(referableLoadCycle);
        AllTorqueCalc(referableLoadCycle);
        return referableLoadCycle;
    }

    /// <summary>
    /// transTime divides the speed change, so the default 60 turns speeds per minute into per
    /// second. A zero transTime, or a duration below valueDelta, leaves both accelerations as
    /// passed in.
    /// </summary>
    internal static void AccelCalc(AccelerateProgressType accelRun, ref double startAccel, ref double endAccel, double startSpeed, double endSpeed, double duration,
        double valueDelta = 1e-9, int transTime = 60)
    {
        if (transTime == 0)
        {
            return;
        }

        if (Math.Abs(duration) < valueDelta)
        {
            return;
        }

        switch (accelRun)
        {
            case AccelerateProgressType.constant:
                // Example: speeds 0 to 100 over duration 2 with transTime 1 give 50 at both ends.
                startAccel = (endSpeed - startSpeed) / transTime / duration;
                endAccel = startAccel;
                break;
            case AccelerateProgressType.square:
                // endAccel is set so that the mean of start and end equals the average
                // acceleration: a change of 100 over 2 with startAccel 20 gives 80, and (20 + 80)
                // / 2 = 50.
                endAccel = ((endSpeed - startSpeed) * 2.0 / transTime / duration) - startAccel;
                break;
            case AccelerateProgressType.linear:
                // Accelerations are set by the user. Therefore no calculation is needed as this is a free input
                break;
        }
    }

    internal static void AllAccelCall(LoadCycleData loadCycle)
    {
        LoadSegment before = null;
        Shared.Load.DomainModel.LoadCycle.DomainObjects.Significances beforeSig = null;
        var loadSgmList = loadCycle.Load.LoadSegments;
        loadCycle.Load.HasBrakeOn = false;

        if (loadSgmList.Count > 0)
        {
            loadSgmList[0].StartSpeed = loadSgmList[loadSgmList.Count - 1].EndSpeed; // last end speed to be first start speed
        }

        for (var i = 0; i < loadCycle.Load.LoadSegments.Count; i++)
        {
            // for each segment
            LoadSegment segment = loadCycle.Load.LoadSegments[i]; // current segment
            // Significances is indexed in step with LoadSegments, so it needs at least as many
            // entries.
            Shared.Load.DomainModel.LoadCycle.DomainObjects.Significances significances =
                loadCycle.Load.Significances[i];

            var startAccel = segment.StartAcceleration;
            var endAccel = segment.EndAcceleration;

            if (before != null)
            {
                // not first segment
                segment.StartSpeed = before.EndSpeed; // now start speed is not null
            }

            // transTime 1 means accelerations come out as speed change per unit of Duration, with
            // no unit conversion.
            AccelCalc((AccelerateProgressType)segment.AccelRun, ref startAccel, ref endAccel, segment.StartSpeed,
                segment.EndSpeed, segment.Duration, 1e-12, 1);
            
            segment.StartAcceleration = startAccel;
            segment.EndAcceleration = endAccel;               

            // Missing inertia is taken from the previous segment together with its significance;
            // for the first segment it falls back to 0, marked not available.
            if (before != null && double.IsNaN(segment.MaxInertia))
            {
                segment.MaxInertia = before.MaxInertia;
                significances.MassInertiaSignificance = beforeSig.MassInertiaSignificance;
            }
            else if (before == null && double.IsNaN(segment.MaxInertia))
            {
                segment.MaxInertia = 0;
                significances.MassInertiaSignificance = (byte)IDataSignificance.Significance.NotAvailable;
            }

            if (double.IsNaN(segment.EndEffect))
            {
                // nan
                segment.EndEffect = segment.StartEffect;
                significances.EndTorqueSignificance = significances.StartTorqueSignificance;
            }

            if (double.IsNaN(segment.EndEffectStatic))
            {
                // nan
                segment.EndEffectStatic = segment.StartEffectStatic;
                // not necessary for statics
            }

            // HasBrakeOn, cleared at the start, becomes true once any segment keeps its brake, and
            // nothing in the loop resets it.
            if (segment.Brake)
            {
                if (segment.StartSpeed != 0.0 || segment.EndSpeed != 0.0)
                {
                    segment.Brake = false; // only allow brake with speed == 0
                }
                else
                {
                    loadCycle.Load.HasBrakeOn = segment.Brake;
                }
            }

            // use this segment as new before
            before = segment;
            beforeSig = significances;
        }
    }


    /// <summary>
    /// Braked segments get zero torque. Every other segment adds inertia torque J·2π·(EndSpeed −
    /// StartSpeed)/Duration to each static torque that is set; the two 60s cancel. For example,
    /// inertia 0.5 with a speed change of 10 over duration 2 adds about 15.71. Missing inertia
    /// counts as 0.
    /// </summary>
    internal static void AllTorqueCalc(LoadCycleData loadCycle)
    {
        foreach (LoadSegment segment in loadCycle.Load.LoadSegments)
        {
            if (segment.Brake)
            {
                segment.StartEffect = segment.EndEffect = 0;
            }
            else
            {
                double maxInertia = double.IsNaN(segment.MaxInertia) ? 0 : segment.MaxInertia;

                if (!double.IsNaN(segment.StartEffectStatic))
                {
                    segment.StartEffect = segment.StartEffectStatic + (segment.EndSpeed - segment.StartSpeed) * 60.0 / segment.Duration * maxInertia
                        * 2 * Math.PI / 60.0;
                }

                if (!double.IsNaN(segment.EndEffectStatic))
                {
                    segment.EndEffect = segment.EndEffectStatic + (segment.EndSpeed - segment.StartSpeed) * 60.0 / segment.Duration * maxInertia
                    * 2 * Math.PI / 60.0;
                }
            }
        }
    }
}
