/*
 * Produces one DriveCliq endpoint for each article store in a device's terminal module
 * configuration. The method is an iterator, so the configuration is restored from the device only
 * when a caller starts enumerating. Each endpoint takes its names from a project path built from
 * the device's group, the device name and the store's name.
 */
using System.Collections.Generic;
using System.Linq;

using Desktop.CE.PlugIn.Types.Article;
using Desktop.Common.PlugIn.Types;

using Cyravex.Plugin;

using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Extensions;
using Shared.Common.Infrastructure.Commons.DriveCliq;

using TerminalModuleProperties = Shared.CE.PlugIn.Types.Article.TerminalModuleProperties;


namespace Desktop.CE.PlugIn.Types.ControlUnit.DriveCliq;

public sealed class TerminalModuleEndpointAdapter : DriveCliqEndpointAdapterBase<IReadOnlyDevice>, ITerminalModuleEndpointAdapter
{
  protected override IEnumerable<DriveCliqEndpoint> GetEndpoints(IReadOnlyDevice accessor)
    => CreateTerminalModuleEndpoints(accessor);

  private static IEnumerable<DriveCliqEndpoint> CreateTerminalModuleEndpoints(IReadOnlyDevice device)
  {
    var cu = new TerminalModuleConfig();
    cu.Restore(device);

    foreach (var articleStore in cu.Config)
    {
      var projectPath = ProjectPathHelper.GetProjectPath(device.GetGroup(), [device.GetName(), articleStore.Properties.Name]);
      var tmType = articleStore.Properties.SubType.As<TerminalModule>().Value;
      // A store with no articles makes First throw. The cast on the next line fails unless the
      // store's properties are TerminalModuleProperties.
      var orderNumber = articleStore.Articles.First().OrderNumber;
      var creationTime = ((TerminalModuleProperties)articleStore.Properties).CreationTime;

      // Unlike the control-unit endpoint, this one sets no AdditionalProps but carries the first
      // article's order number.
      yield return new DriveCliqEndpoint
      {
        Id             = articleStore.Id,
        EndpointName   = projectPath[^1],
        ParentName     = projectPath[^2],
        FullName       = string.Join(" > ", projectPath),
        EndpointDevice = tmType.ToEndpointDevice(),
        OrderNumber    = orderNumber,
        CreationTime   = creationTime,
        State = EndpointState.Complete
      };
    }
  }
}
