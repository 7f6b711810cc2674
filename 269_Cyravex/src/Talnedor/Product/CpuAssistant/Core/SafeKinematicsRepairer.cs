/*
 * Migrates devices saved with the obsolete synchronization mode that combined extended motion with
 * safe kinematics. Repair returns a deferred action, so nothing changes until that action is
 * invoked. When it runs, it selects devices that have motion enabled and that obsolete mode. For
 * each one it sets synchronization to absolute, then switches on failsafe and safe kinematics if
 * they are not already on.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.SelectionTool.Business.Calculation.Failsafe;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using System;
using System.Linq;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core;

internal class SafeKinematicsRepairer
{
    private const string ObsoleteModeExtendedWithSafeKinematics =
        "SynchronizationFunctionality.ExtendedWithSafeKinematics";

    private readonly IMotionControlDeviceAnalyzer _motionControlHelper;
    private readonly IFailsafeDeviceAnalyzer _failsafeDeviceAnalyzer;

    public SafeKinematicsRepairer(IMotionControlDeviceAnalyzer motionControlHelper,
        IFailsafeDeviceAnalyzer failsafeDeviceAnalyzer)
    {
        _motionControlHelper = motionControlHelper;
        _failsafeDeviceAnalyzer = failsafeDeviceAnalyzer;
    }

    public Action Repair(ISolutionGraph graph)
    {
        return () =>
        {
            // The filter is evaluated lazily during the loop, but each device is tested before its
            // own properties change, so rewriting SynchronizationFunctionality does not affect
            // that device's selection.
            foreach (var device in graph.GetDevices().Where(d => _motionControlHelper.IsMotionEnabled(d) && IsSafeKinematicsEnabled(d)))
            {
                ReplaceSynchronizationFunctionality(device);
                EnableFailsafe(device);
                EnableSafeKinematics(device);
            }
        };
    }

    private void EnableSafeKinematics(Device device)
    {
        if(!_failsafeDeviceAnalyzer.IsSafeKinematicsEnabled(device))
        {
            device.SetProperty("SimaticSafeKinematics", true);
        }
    }

    private void EnableFailsafe(Device device)
    {
        if (!_motionControlHelper.IsFailsafeEnabled(device))
        {
            // Failsafe is written as the string "True", while SimaticSafeKinematics below is
            // written as a bool.
            device.SetProperty("Failsafe", bool.TrueString);
        }
    }

    private static void ReplaceSynchronizationFunctionality(Device device)
    {
        device.SetProperty("SynchronizationFunctionality", "SynchronizationFunctionality.Absolute");
    }

    /// <summary>
    /// Matches only the obsolete mode value; a missing or non-string property gives false, so that
    /// device is left untouched.
    /// </summary>
    private static bool IsSafeKinematicsEnabled(Device d)
    {
        return d.GetProperty("SynchronizationFunctionality") as string ==
               ObsoleteModeExtendedWithSafeKinematics;
    }
}
