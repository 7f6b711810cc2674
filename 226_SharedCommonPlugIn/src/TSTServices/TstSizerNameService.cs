/*
 * Creates names for SizerGroup objects by finding the matching group in the current graph and
 * passing it to the injected name service.
 */
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.PlugIn.Accessors.Abstractions;

namespace Shared.Common.PlugIn.TSTServices;

public class TstSizerNameService : ISizerNameService
{
  private readonly IGraphAccessor _graphAccessor;

  public TstSizerNameService(INameService cyravexNameService, IGraphAccessor graphAccessor)
  {
    CyravexNameService = cyravexNameService;
    _graphAccessor = graphAccessor;
  }

  private INameService CyravexNameService { get; }

  /// <summary>
  /// Read on every call, so lookups follow whatever graph the accessor currently holds.
  /// </summary>
  private IGraph Graph => _graphAccessor.Current;

  public string CreateName(SizerGroup group, string textId)
  {
    var cyravexGroup = GetGroup(group);
    // A null group gives an empty string; a null name service gives null.
    return cyravexGroup == null ? string.Empty : CyravexNameService?.CreateName(cyravexGroup, textId);
  }

  private IGroup GetGroup(SizerObject sizerObject)
  {
    return sizerObject switch
    {
      SizerGroup => Graph.GetGroup(sizerObject.ObjectId) ?? Graph.GetProject(),
      _ => null
    };
  }
}
