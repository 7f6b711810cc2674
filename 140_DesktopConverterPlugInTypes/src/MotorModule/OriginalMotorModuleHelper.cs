using Desktop.Common.PlugIn.Types.Article;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.Article;
using Shared.Common.PlugIn.Persistence;
using Shared.Common.PlugIn.SerializationHelper;
using Shared.Common.PlugIn.SizerVersionControl;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.Infrastructure.Interfaces.ProjectNavigation;
using Shared.Converter.Infrastructure.Persistence;
using System;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;

namespace Desktop.Converter.PlugIn.Types.MotorModule
{
    /// <summary>
    /// Rebuilds a saved motor module as a new device on an axis group, writing its article data and
    /// DC-link construction type.
    /// </summary>
    public static class OriginalMotorModuleHelper
    {
        /// <summary>
        /// Restores a previously saved <see cref="OriginalMotorModule"/> object by creating and configuring
        /// a new Motor Module device based on the provided module information.
        /// </summary>
        /// <param name="graph">The graph containing the target axis where the Motor Module will be added</param>
        /// <param name="nameService">Service for generating unique names for the Motor Module</param>
        /// <param name="originalMotorModule">The original Motor Module configuration to restore</param>
        /// <param name="targetAxisId">Identifier of the axis where the Motor Module should be created</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="graph"/> or <paramref name="originalMotorModule"/> is null</exception>
        public static void RestoreMotorModule(IGraph graph, INameService nameService, OriginalMotorModule originalMotorModule,
        string targetAxisId)
        {
            ArgumentNullException.ThrowIfNull(graph);
            ArgumentNullException.ThrowIfNull(originalMotorModule);

            // Every write below goes through this writer and the shared property persistence, so
            // the factory and ConverterPersistence act on the same graph state.
            IGroup targetGroup = graph.GetWriter(graph.GetGroup(targetAxisId));
            IWriteVersionInfo versionInfo = TstVersionInfoProvider.GetWriteVersionInfo(graph);
            TstPropertyPersistence propertyPersistence = new(graph);
            PersistenceAccessor propertyPersistenceAccessor = new();
            propertyPersistenceAccessor.Set(propertyPersistence);
            ConverterPersistence newMotorModuleCP = new(propertyPersistenceAccessor);

            MotorModuleDeviceFactory factory = new(nameService, versionInfo, propertyPersistence);
            IDevice motorModule = factory.CreateDevice(targetGroup, "ID_MotorModule");

            SizerMotorModule sizerMotorModule = new(motorModule.Id);
            newMotorModuleCP.SetOrderNumberBasetype(sizerMotorModule, originalMotorModule.OrderNumber);
            newMotorModuleCP.SetProductFamilyBasetype(sizerMotorModule, originalMotorModule.Series);
            // A missing SeriesId is stored as 0.
            newMotorModuleCP.SetSeriesIdBasetype(sizerMotorModule, originalMotorModule.SeriesId ?? 0);
            // The generated name from the name service is kept unless a non-empty saved name
            // exists.
            if (!string.IsNullOrEmpty(originalMotorModule.Name))
            {
                newMotorModuleCP.SetName(sizerMotorModule, originalMotorModule.Name!);
            }

            // The current article data is read from the new device first so that CreateChanges can
            // diff the saved config against it.
            ArticleConfig description = new("MotorModule");
            description.Restore(motorModule);
            // The saved module type is forced into the MotorModule container's SubType before the
            // changes are built; this mutates the passed-in config object.
            var test = originalMotorModule.Config.FirstOrDefault(x => x.ContainerType == "MotorModule");
            if (test is not null)
            {
                test.Properties.SubType = new SerializableEnumBase(originalMotorModule.MotorModuleType);
            }

            description.CreateChanges(originalMotorModule.Config);
            description.StoreChanges(motorModule);

            // Store the type of construction on the DC-Link axis connection
            var axisDCLinkConnection = targetGroup.GetLogicalConnections(LogicalConnectionGuids.DcLinkAxisConnection).FirstOrDefault();
            // Uses the first DC-link axis connection of the group; the construction type is stored
            // there, not on the device itself.
            SerializationHelperCommons.StoreEnum(axisDCLinkConnection, "DCLinkTypeOfConstruction", originalMotorModule.TypeOfConstruction);
        }
    }
}
