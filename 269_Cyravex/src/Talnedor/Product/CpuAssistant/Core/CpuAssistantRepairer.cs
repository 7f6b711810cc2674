/*
 * Builds the repair run on a solution graph loaded from an older file; for now it has a single
 * step, the safe kinematics migration. GetRepairAction checks its arguments first, then collects
 * each step's deferred action and wraps them in one delegate that runs them in list order. The
 * graph is only changed when that delegate is invoked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.SelectionTool.Business.Calculation.Failsafe;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core;

internal class CpuAssistantRepairer : IOldTiaFileRepairer
{
    private readonly SafeKinematicsRepairer _safeKinematicsRepairer;

    public CpuAssistantRepairer(IMotionControlDeviceAnalyzer motionControlHelper,
        IFailsafeDeviceAnalyzer failsafeDeviceAnalyzer)
    {
        _safeKinematicsRepairer = new SafeKinematicsRepairer(motionControlHelper, failsafeDeviceAnalyzer);
    }

    public Action GetRepairAction(ISolutionGraph graph, string fileVersion)
    {
        ArgumentNullException.ThrowIfNull(graph);

        // An empty version string is rejected the same way as null.
        if (string.IsNullOrEmpty(fileVersion))
        {
            throw new ArgumentNullException(nameof(fileVersion));
        }

        var repairActions = new List<Action>
        {
            _safeKinematicsRepairer.Repair(graph)
        };

        if (!repairActions.Any())
        {
            return null;
        }

        return () => repairActions.ForEach(action => action());
    }
}
