// The portfolio manipulator of the axes; 100's PortfolioManipulator implements it, 186's MultiAxis calls it.
using Cyravex.Plugin;

namespace Desktop.Axis.PlugIn.Interfaces;

public interface IPortfolioManipulator
{
    /// <summary>Marks the portfolios of the given axes as changed now (sourceAxisId: the axis they were copied from, or empty).</summary>
    void UpdatePortfolioLastModifiedTimes(IPersistentStorage storage, IReadOnlyList<string> axisIds, string sourceAxisId);
}
