/*
 * Moves DriveCliq cables out of the DriveCliq connection containers on control unit and frequency
 * converter devices. For each such central container, cables with a relevant connection type are
 * copied into the motor or connection container reached over an uplink port. Each copy is linked
 * back to the central container through a logical connection, and the originals are then removed.
 * After the cables, the two extension-connector values on the same container are read and stored
 * again under their keys.
 */
using System.Collections.Generic;
using System.Linq;

using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.DQ.DomainModel.Enums;

using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.PlugIn.Types;
using Desktop.DQ.PlugIn.Types;

using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2024_10VersionObjects;

internal static class DriveCliqMigrationHelper
{
  public static void MigrateDQConnections(IGraph graph)
  {
    // Device type ids are compared as strings against the two plugin ids, and one device can
    // contribute several containers.
    var driveCliqCentralContainers = from device in graph.GetDevices()
                                     where device.DeviceType.DeviceTypeId == Guids4Plugin.ControlUnitDeviceTypeId.ToString()
                                           || device.DeviceType.DeviceTypeId == Guids4Plugin.FrequencyConverterDeviceTypeId.ToString()
                                     from container in device.GetContainers()
                                     where container.ContainerType == "DriveCliqConnection"
                                     select container;
    // ToArray takes a snapshot of the containers first, so the lazy query is not evaluated again
    // while the loop changes the graph.
    foreach (var container in driveCliqCentralContainers.ToArray())
    {
      MigrateDQCables(container, graph);
      MigrateExtensionConnectors(container);
    }
  }

  private static void MigrateDQCables(IArticleContainer centralContainer, IGraph graph)
  {
    // When no external end qualifies, the central container itself comes back, and the id check
    // then leaves everything in place.
    var targetContainer = ResolveDQArticleContainer(centralContainer);
    if (targetContainer != null && targetContainer.Id != centralContainer.Id)
    {
      var articlesToMigrate = centralContainer.GetArticles().Where(IsDQRelevant).ToArray();
      if (articlesToMigrate.Length == 0)
      {
        return;
      }
      // Without a writer for the target, the cables stay in the central container.
      var targetWriter = graph.GetWriter(targetContainer);
      if (targetWriter == null)
      {
        return;
      }
      var notCopiedArticles = new HashSet<object>();
      foreach (var article in articlesToMigrate)
      {
        // A copy that fails leaves its original in place. Each copy that succeeds gets its own
        // logical connection from the central container to the new article's id.
        var targetArticle = CopyArticle(article, targetWriter);
        if (targetArticle == null)
        {
          notCopiedArticles.Add(article);
        }
        if (targetArticle != null)
        {
          new LogicalConnectionWrapper(centralContainer, LogicalConnectionGuids.DriveCliqExternalArticleConnection).Connect(graph, targetArticle.Id);
        }
      }
      // The originals are removed only after all copies were made, and only those that were copied.
      centralContainer.Remove(articlesToMigrate.Where(a => !notCopiedArticles.Contains(a)).ToArray());
    }
  }

  private static void MigrateExtensionConnectors(IPropertyContainer centralContainer)
  {
    // Each value is read and written back through StoreEnum under the same key. A missing value
    // (null) is left untouched.
    var firstExtensionConnector = SerializationHelperCommons.RestoreEnum<DriveCliqExtensionConnectorType>(centralContainer, "DQFirstExtensionConnector");
    if (firstExtensionConnector != null)
    {
      SerializationHelperCommons.StoreEnum(centralContainer, "DQFirstExtensionConnector", firstExtensionConnector.Value);
    }
    var secondExtensionConnector = SerializationHelperCommons.RestoreEnum<DriveCliqExtensionConnectorType>(centralContainer, "DQSecondExtensionConnector");
    if (secondExtensionConnector != null)
    {
      SerializationHelperCommons.StoreEnum(centralContainer, "DQSecondExtensionConnector", secondExtensionConnector.Value);
    }
  }

  private static IReadOnlyArticleContainer ResolveDQArticleContainer(IReadOnlyArticleContainer centralContainer)
  {
    // The motor end is tried before the module end. A side wins only if its port converts to an
    // uplink port and its container type is supported. For example, if the motor end is on a
    // non-uplink port and the module end sits on an uplink port of a Motor container, the module
    // end is returned.
    var driveCliqLogicalConnectionWrapper = new DriveCliqLogicalConnectionWrapper(centralContainer);
    if (PortConverter.ToPort(driveCliqLogicalConnectionWrapper.MotorEndPort).IsUplinkPort() && IsSupportedExternalDQArticleContainer(driveCliqLogicalConnectionWrapper.MotorEnd))
    {
      return driveCliqLogicalConnectionWrapper.MotorEnd;
    }
    if (PortConverter.ToPort(driveCliqLogicalConnectionWrapper.ModuleEndPort).IsUplinkPort() && IsSupportedExternalDQArticleContainer(driveCliqLogicalConnectionWrapper.ModuleEnd))
    {
      return driveCliqLogicalConnectionWrapper.ModuleEnd;
    }
    return centralContainer;
  }

  private static bool IsSupportedExternalDQArticleContainer(IReadOnlyArticleContainer container)
  {
    // Exact, case-sensitive match on five container types. Cables connected to any other type stay
    // central.
    return container.ContainerType == "Motor" || container.ContainerType == "SignalConnection" || container.ContainerType == "FirstMachineEncoderConnection" || container.ContainerType == "SecondMachineEncoderConnection" || container.ContainerType == "TemperatureConnection";
  }

  private static IArticle CopyArticle(IReadOnlyArticle article, IArticleContainer target)
  {
    var articleWithQuantity = ArticleSerializationHelper.ConstructOneArticle(article);
    // A null here means the article could not be rebuilt, and the caller then keeps the original.
    if (articleWithQuantity == null)
    {
      return null;
    }
    // The connection type and DQ length are read from the source article and set on the new
    // article after it has been stored.
    var articleAtConnectionType = SerializationHelperCommons.RestoreEnum<ArticleAtConnectionType>(article, "ArticleAtConnectionType");
    var stringValue = SerializationHelperCommons.RestoreSZDouble(article, "DQLength");
    var targetArticle = ArticleSerializationHelper.StoreOneArticleInArticleContainer(target, articleWithQuantity, false, null, null);
    SerializationHelperCommons.StoreOrDeleteNullableEnum(targetArticle, "ArticleAtConnectionType", articleAtConnectionType);
    SerializationHelperCommons.StoreOrDeleteNullableSZDouble(targetArticle, "DQLength", stringValue);
    return targetArticle;
  }

  private static bool IsDQRelevant(IReadOnlyPropertyContainer article)
  {
    // Null articles, articles without a connection type, and any type outside these seven are not
    // moved.
    if (article != null)
    {
      var articleAtConnectionType = SerializationHelperCommons.RestoreEnum<ArticleAtConnectionType>(article, "ArticleAtConnectionType");
      if (articleAtConnectionType.HasValue)
      {
        var valueOrDefault = articleAtConnectionType.GetValueOrDefault();
        if (valueOrDefault == ArticleAtConnectionType.NipFirstExtensionConnector ||
            valueOrDefault == ArticleAtConnectionType.NipSecondExtensionConnector ||
            valueOrDefault == ArticleAtConnectionType.NipFirstMachineEncoder ||
            valueOrDefault == ArticleAtConnectionType.NipSecondMachineEncoder ||
            valueOrDefault == ArticleAtConnectionType.NipFirstMachineEncoderExtensionModule ||
            valueOrDefault == ArticleAtConnectionType.NipTemperaturSensorConnectionKty84 ||
            valueOrDefault == ArticleAtConnectionType.NipIncrementalEncoderConnectionTTL)
        {
          return true;
        }
      }
    }
    return false;
  }
}
