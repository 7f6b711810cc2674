// Creates an axis group inside a parent group; 198's AxisGroupFactory implements it, 100's axis catalog entry calls it.
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Axis.Infrastructure.Interfaces.Axis.Factories;

public interface IAxisGroupFactory
{
    /// <summary>Creates the axis with its default properties; null when no axis could be created.</summary>
    SizerAxis? CreateAxisInGroup(SizerGroup parentGroup, string axisNameId, bool isMultiAxis);
}
