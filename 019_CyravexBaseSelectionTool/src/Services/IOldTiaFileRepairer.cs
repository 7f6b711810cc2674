/*
 * Declares a source of repair actions that are chosen from a solution graph and a file version
 * string.
 */
using System;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.SelectionTool.Services;

public interface IOldTiaFileRepairer
{
    Action GetRepairAction(ISolutionGraph graph, string fileVersion);
}
