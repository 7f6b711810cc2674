/*
 * Turns a control-unit device into a DriveCliq endpoint description for the shared endpoint
 * adapter base. GetEndpoints yields the one endpoint built from the device's stored article
 * configuration, its project path, its control unit type and its stored ControlUnitId.
 */
using System.Collections.Generic;
using System.Linq;

using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.Article;

using Cyravex.Plugin;

using Shared.CE.DomainServices.Extensions;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.DriveCliq;

namespace Desktop.CE.PlugIn.Types.ControlUnit.DriveCliq;

public sealed class ControlUnitEndpointAdapter : DriveCliqEndpointAdapterBase<IReadOnlyDevice>, IControlUnitEndpointAdapter
{
  protected override IEnumerable<DriveCliqEndpoint> GetEndpoints(IReadOnlyDevice accessor)
  {
    var endpoint = CreateControlUnitEndpoint(accessor);

    if (endpoint != null)
    {
      yield return endpoint;
    }
  }

  private static DriveCliqEndpoint CreateControlUnitEndpoint(IReadOnlyDevice controlUnit)
  {
    var cu = new ArticleConfig("ControlUnit");
    cu.Restore(controlUnit);

    // First throws if the restored configuration has no entry whose container type is ControlUnit.
    // That entry's Id becomes the endpoint id.
    var config = cu.Config.First(x => x.ContainerType == "ControlUnit");

    var projectPath = ProjectPathHelper.GetProjectPath(controlUnit.GetGroup(), [controlUnit.GetName()]);

    var controlUnitType = controlUnit.RestoreEnum<ControlUnitType>("ControlUnitType").Value;

    var internalId = controlUnit.RestoreInt("ControlUnitId").Value;

    // EndpointName and ParentName take the last and second-to-last path elements, so the path
    // needs at least two elements. For a path [A, B], FullName is "A > B". The ControlUnitId value
    // is carried in AdditionalProps under the InternalId key.
    var endpoint = new DriveCliqEndpoint
    {
      Id             = config.Id,
      EndpointName   = projectPath[^1],
      ParentName     = projectPath[^2],
      FullName       = string.Join(" > ", projectPath),
      EndpointDevice = controlUnitType.ToEndpointDevice(),
      CreationTime   = controlUnit.CreationTime,
      State          = EndpointState.Complete,
      AdditionalProps = new PropertyStorage
      {
        { EndpointProperties.InternalId, internalId }
      }
    };

    return endpoint;
  }
}
