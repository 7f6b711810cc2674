/*
 * Carries out changes to the 24V control electronics of a single device and builds read-only views
 * of its consumer groups. Each change that has no graph passed in goes through
 * SizerCommand.CreateAndExecute with a command id string and a lambda. The lambda finds the device
 * or article again by Id in the graph it receives. The InTransaction methods use a graph supplied
 * by the caller and get a writer for the device from it, so they create no command of their own.
 * GetConsumerGroups reads the "24v" container and sorts each article's consumers into typed lists.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Cyravex.Plugin;
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Cyravex.Shared.Units;
// ReSharper disable MemberHidesStaticFromOuterClass

namespace Desktop.CE.PlugIn.Types.ControlElectronics24V
{
    /// <summary>
    /// Responsible for all modification actions of the 24V control electronics
    /// </summary>
    public sealed class ControlElectronics24V : IControlElectronics24V
    {
        /// <summary>
        /// This is only a read-only handle, so changes look up the device again in the command's
        /// graph or get a writer for it.
        /// </summary>
        private readonly IReadOnlyDevice _device;

        public ControlElectronics24V(
            IReadOnlyDevice device
        )
        {
            _device = device;
        }

        /// <inheritdoc/>
        public string Id => _device.Id;

        /// <inheritdoc/>
        public string? ParentId => _device.GetGroup()?.Id;

        /// <inheritdoc/>
        public void ModifyConsumerGroup(
            string articleId,
            Shared.Common.Infrastructure.Commons.NumericValue.NumericInputValue additionalConsumption
        )
        {
            // articleId is resolved inside the command's graph when the command runs, not when
            // this method is called.
            SizerCommand.CreateAndExecute(
                "Sizer_ID_Command_SetAdditionalConsumption",
                graph =>
                {
                    var consumerGroup = graph.GetArticle(articleId);

                    // This is a static handler call, so no handler instance is bound to the graph
                    // here.
                    Ce24VDeviceHandler.UpdateAdditionalConsumption(
                        consumerGroup,
                        additionalConsumption
                    );
                }
            );
        }

        /// <inheritdoc/>
        public void CreateConsumerGroup()
        {
            SizerCommand.CreateAndExecute(
                "Sizer_ID_Command_CreateConsumerGroup",
                graph =>
                {
                    // The device is taken from the command's graph by Id, not from _device, so the
                    // handler works on that graph's instance.
                    var device = graph.GetDevice(_device.Id);
                    Ce24VDeviceHandler.CreateConsumerGroup(device);
                }
            );
        }

        /// <inheritdoc />
        public void ResetConsumerGroups()
        {
            SizerCommand.CreateAndExecute(
                "Sizer_ID_Command_ResetConsumerGroup",
                graph =>
                {
                    // A new handler is bound to this command's graph on each call and is not kept
                    // between commands.
                    var ce24VDeviceHandler = new Ce24VDeviceHandler(graph);

                    var device = graph.GetDevice(_device.Id);
                    ce24VDeviceHandler.ResetConsumerGroups(device);
                }
            );
        }

        public void DeleteConsumerGroup(string articleId)
        {
            SizerCommand.CreateAndExecute(
                "ID_Command_DeleteConsumerGroup",
                graph =>
                {
                    var ce24VDeviceHandler = new Ce24VDeviceHandler(graph);

                    // The device is looked up in the command's graph before the handler deletes
                    // the group.
                    var device = graph.GetDevice(_device.Id);

                    // ReSharper disable once PossibleNullReferenceException
                    ce24VDeviceHandler.DeleteConsumerGroup(device, articleId);
                }
            );
        }

        /// <inheritdoc/>
        public void MoveConsumerToConsumerGroup(string articleId,
            string consumerId)
        {
            SizerCommand.CreateAndExecute(
                "Sizer_ID_Command_MoveConsumerToConsumerGroup",
                graph =>
                {
                    var ce24VDeviceHandler = new Ce24VDeviceHandler(graph);

                    var device = graph.GetDevice(_device.Id);
                    ce24VDeviceHandler.MoveConsumerToConsumerGroup(device, articleId, consumerId);
                }
            );
        }

        /// <inheritdoc/>
        public void AddConsumerToConsumerGroupInTransaction(
            IGraph graph,
            string consumerGroupId,
            string consumerId,
            ConsumerType consumerType
        )
        {
            // This throws before any writer is requested, so a null graph changes nothing.
            ArgumentNullException.ThrowIfNull(graph);
            // The writer comes from the caller's graph, so the change belongs to the caller's
            // transaction and is committed or rolled back along with it.
            var writableDevice = graph.GetWriter(_device);
            var ce24VDeviceHandler = new Ce24VDeviceHandler(graph);

            ce24VDeviceHandler.AddConsumerToConsumerGroup(
                writableDevice,
                consumerGroupId,
                consumerId,
                consumerType
            );
        }

        /// <inheritdoc/>
        public void RemoveConsumerInTransaction(
            IGraph graph,
            string consumerId
        )
        {
            ArgumentNullException.ThrowIfNull(graph);
            // As in the add method, the writer is taken from the caller's graph.
            var writableDevice = graph.GetWriter(_device);
            var ce24VDeviceHandler = new Ce24VDeviceHandler(graph);

            ce24VDeviceHandler.RemoveConsumer(
                writableDevice,
                consumerId
            );
        }

        /// <inheritdoc/>
        public IEnumerable<ConsumerGroupForCe24V> GetConsumerGroups()
        {
            var consumerGroups = new List<ConsumerGroupForCe24V>();

            // Only the first container whose type is "24v" counts. If there is none, an empty
            // sequence is returned.
            var container = _device.GetContainers().FirstOrDefault(c => c.ContainerType == "24v");
            if (container == null)
            {
                return [];
            }

            // One group is built per article, in the order the container returns them.
            foreach (var article in container.GetArticles())
            {
                var consumerGroup = BuildConsumerGroup(article);
                consumerGroups.Add(consumerGroup);
            }

            return consumerGroups;
        }

        private static ConsumerGroupForCe24V BuildConsumerGroup(
            IReadOnlyArticle article
        )
        {
            var controlUnits = new List<ControlUnit24V>();
            var terminalModules = new List<TerminalModule24V>();
            var driveCliqHubs = new List<DriveCliqHub24V>();
            var smx = new List<Smx24V>();

            // Each consumer goes into one of four lists according to its ConsumerType.
            var consumers = Ce24VDeviceHandler.GetConsumers(article);
            foreach (var consumer in consumers)
            {
                switch (consumer.ConsumerType)
                {
                    case ConsumerType.ControlUnit:
                        // Control units and Smc entries keep only their Id. Terminal modules and
                        // DRIVE-CLiQ hubs also record the ControlUnitId of the unit they belong
                        // to.
                        controlUnits.Add(new ControlUnit24V { Id = consumer.Id });
                        break;
                    case ConsumerType.TerminalModule:
                        terminalModules.Add(
                            new TerminalModule24V
                            {
                                ControlUnitId = consumer.ControlUnitId,
                                Id = consumer.Id
                            }
                        );
                        break;
                    case ConsumerType.DriveCliqHub:
                        driveCliqHubs.Add(
                            new DriveCliqHub24V
                            {
                                ControlUnitId = consumer.ControlUnitId,
                                Id = consumer.Id
                            }
                        );
                        break;
                    case ConsumerType.Smc:
                        smx.Add(new Smx24V { Id = consumer.Id });
                        break;
                    default:
                        // Any other ConsumerType throws, so a new enum member needs its own case
                        // here before GetConsumerGroups can handle it.
                        throw new UnreachableException($"Handling of {consumer.ConsumerType} is missing");
                }
            }

            // The group takes the article's Id and its additional consumption, which is read
            // through the static handler.
            var consumerGroup = new ConsumerGroupForCe24V
            {
                Id = article.Id,
                AdditionalConsumption = Ce24VDeviceHandler.GetAdditionalConsumption(article),
                ControlUnits = controlUnits,
                TerminalModules = terminalModules,
                DriveCliqHubs = driveCliqHubs,
                Smcs = smx
            };

            return consumerGroup;
        }
    }
}
