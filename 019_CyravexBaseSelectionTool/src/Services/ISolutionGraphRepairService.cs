/*
 * Declares a registry of repair sources, added through the two Regist overloads.
 * GetActionsToExecute returns the actions to run on a graph of a given file version. The function
 * overload has the same shape as IOldTiaFileRepairer.GetRepairAction: a graph and a version go in,
 * and an Action comes out.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.SelectionTool.Services;

public interface ISolutionGraphRepairService
{
    IEnumerable<Action> GetActionsToExecute(ISolutionGraph graph, string fileVersion);
    void Regist(Func<ISolutionGraph, string, Action> repairAction);
    void Regist(IOldTiaFileRepairer repairer);
}
