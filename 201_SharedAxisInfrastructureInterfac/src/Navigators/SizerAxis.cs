/*
 * Marks a SizerGroup as an axis, passing its object id to the base.
 */
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Axis.Infrastructure.Interfaces.Navigators;

public class SizerAxis : SizerGroup
{
    public SizerAxis(string objectId) : base(objectId)
    {
    }
}
