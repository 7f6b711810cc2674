/*
 * Abstract load distribution base that adds nothing to DefaultTreeExecuteHandler.
 */
using Desktop.Common.PlugIn.Types.ProjectTree;

namespace Desktop.Axis.PlugIn.Types.LoadDistribution.Common.ProjectTree;

public abstract class LoadDistributionProjectTreeExecuteHandler : DefaultTreeExecuteHandler
{
}
