/*
 * Answers plugin motion control queries from the project, mapping axis types between the plugin
 * and domain enums by name. Project must be set first.
 */
using Cyravex.Plugin.MotionControl;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Cyravex.Plugin;

namespace Desktop.Project.PlugIn.Types;

public class MotionControlAccessor: IMotionControlConnectionAccessor
{
  public IProject Project { get; set; }

  public int GetConnectedAxesCount(IReadOnlyDevice device, AxisType axisType)
  {
    // A type with no same-named domain value yields 0.
    if (Enum.TryParse(axisType.ToString(), out Shared.Common.DomainModel.Commons.Enums.AxisType domainAxisType))
    {
      return Project.GetConnectedAxesCount(device.Id, domainAxisType);
    }
    return 0;
  }

  public IEnumerable<IAxis> GetAxes(IReadOnlyDevice device)
  {
    var connectedAxes = Project.GetConnectedAxes(device.Id);
    foreach (var item in connectedAxes)
    {
      // Unmatched type names are skipped. Because this is an iterator, the project is queried only
      // once enumeration starts.
      if (Enum.TryParse<AxisType>(item.Item1.ToString(), out var axisType))
      {
        yield return new TstAxis
        {
          AxisType = axisType,
          Flags = item.Item2.ConvertSafetyFunctions()
        };
      }
    }
  }
}
