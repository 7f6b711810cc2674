/*
 * Declares one operation that adds a base unit to a device in a solution graph from a
 * BaseUnitSelection.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.ValueObjects;

namespace Cyravex.Business.SelectionTool.Services
{
    public interface IBaseUnitOptimizationService
    {
        void AddBaseUnitBySelectionStructure(BaseUnitSelection selection, Device device, ISolutionGraph solutionGraph);
    }
}
