/*
 * Builds version-info objects over a graph; each call creates new instances. The writer gets its
 * persistence through a PersistenceAccessor, the reader directly.
 */
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Common.PlugIn.Persistence;

namespace Shared.Common.PlugIn.SizerVersionControl;

public class TstVersionInfoProvider
{
  public static IWriteVersionInfo GetWriteVersionInfo(IGraph graph)
  {
    IPropertyPersistence propertyPersistence = new TstPropertyPersistence(graph);
    IPersistenceAccessor persistenceAccessor = new PersistenceAccessor();
    // Must run before construction, because TstWriteVersionInfo reads Current in its constructor.
    persistenceAccessor.Set(propertyPersistence);

    return new TstWriteVersionInfo(persistenceAccessor);
  }

  public static IReadVersionInfo GetReadOnlyVersionInfo(IReadOnlyGraph graph)
  {
    return new TstReadVersionInfo(new TstReadOnlyPropertyPersistence(graph));
  }
}
