/*
 * Adds the modules, memory cards and accessories listed in Modules to a device that the user picks
 * in a selector dialog. The device is either one already in the project or a new one built with a
 * rack and slots. ExecuteInternal subscribes to the selection result and then sends the dialog
 * message through the state machine. The handler unsubscribes and stores a CommandResult in
 * _commandResult. ExecuteInternal reads that field right after Process returns, so only a handler
 * run during that call changes the result. After the transaction,
 * ActionAfterTransactionContextAction selects the device kept in _changedDevice.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.SelectionTool.Helper;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Graph;
using Cyravex.Messaging;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    internal class CreateArticlesInExistingDeviceCommand : BusinessCommand
    {
        /// <summary>
        /// Transaction context name shared by both result builders, so creating a new device and
        /// adding to an existing one go under the same name.
        /// </summary>
        private const string ModuleCreate = "SGA.ModuleCreate";
        /// <summary>
        /// Set by AddSubGraphToTarget or CreatePluggedModulesInExistingDevice when the result is
        /// built, and read after the transaction to select that device.
        /// </summary>
        private Device _changedDevice;
        /// <summary>
        /// Created lazily on first read of Modules, so callers can add entries without assigning a
        /// list.
        /// </summary>
        private IList<ArticleWithAccessories> _modules;
        private CommandResult _commandResult;

        protected override string CommandActionContext => "CreateButton plugged Modules";

        public string DeviceTypeId { get; set; }

        /// <summary>
        /// MLFBs für Module die Mit Zubehör erzeugt werden sollen
        /// </summary>
        public IList<ArticleWithAccessories> Modules => _modules ?? (_modules = new List<ArticleWithAccessories>());

        public Project Project { get; set; }

        /// <summary>
        /// Runs after the transaction context action, so the device is selected only once its
        /// modules have been written to the graph.
        /// </summary>
        protected override void ActionAfterTransactionContextAction()
        {
            StateMachineClientBusiness.SelectDevice(_changedDevice);
        }

        /// <summary>
        /// Works on whatever graph it is given: the temporary graph on the new-device path. Each
        /// MLFB becomes a new Accessory that is marked for order before it is attached to the
        /// module.
        /// </summary>
        private static void AddAccessoriesToArticle(IEnumerable<string> accessoryMlfbs, ISolutionGraph solutionGraph, Article module)
        {
            IEnumerable<Accessory> accessories = accessoryMlfbs.Select(SolutionFactory.CreateAccessory);
            foreach (Accessory accessory in accessories)
            {
                accessory.IsOrder = true;
                module.Add(accessory, solutionGraph);
            }
        }

        /// <summary>
        /// The caller only comes here when cpus is not empty, and only the first CPU gets the card.
        /// Memory cards already on that CPU, together with the device-level ones passed in, are
        /// removed from SolutionGraph first, so the new card replaces them rather than sitting
        /// beside them.
        /// </summary>
        private void AddRicToCpu(IEnumerable<Module> cpus, IEnumerable<Accessory> deviceRicOrMmcCardAccessories, Accessory accessory)
        {
            Module cpu = cpus.FirstOrDefault();

            // Combines the CPU's own memory-card accessories with the device-level ones. An empty
            // result means there is nothing to remove.
            List<Accessory> memoryCardAccessories = cpu.GetAccessories(SolutionGraph).Where(acc => ProductService.IsMemberOfArticleGroup(acc.Mlfb, "MemoryCard")).Concat(deviceRicOrMmcCardAccessories).ToList();
            if (!memoryCardAccessories.Any())
            {
                cpu.Add(accessory, SolutionGraph);
            }
            else
            {
                SolutionGraph.Remove(memoryCardAccessories);
                cpu.Add(accessory, SolutionGraph);
            }
        }

        /// <summary>
        /// Same replace rule at device level: any existing memory-card accessories are removed
        /// before the new one is added, and with none it is simply added.
        /// </summary>
        private void AddRicToDevice(Device device, IEnumerable<Accessory> deviceRicOrMmcCardAccessories, Article accessory)
        {
            List<Accessory> accessories = deviceRicOrMmcCardAccessories.ToList();
            if (!accessories.Any())
            {
                device.Add(accessory, SolutionGraph);
            }
            else
            {
                SolutionGraph.Remove(accessories);
                device.Add(accessory, SolutionGraph);
            }
        }

        /// <summary>
        /// First() throws if the subgraph has no root Device. The device is linked to Project
        /// through an association while the subgraph is merged. The revert message lets the
        /// transaction undo the creation by announcing the device as removed.
        /// </summary>
        private CommandResult AddSubGraphToTarget(IGraph subGraph)
        {
            Device device = subGraph.GetRootNodesOfType<Device>().First();
            IdentifiableAssociation association = new IdentifiableAssociation { Source = Project, Target = device };

            SolutionGraph.AddSubGraph(subGraph, association);

            BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, Project);

            IEnumerable<Device> devices = new[] { device };
            _changedDevice = device;
            DevicesCreatedMessage createMessage = new DevicesCreatedMessage(this, devices);
            DevicesRemovedMessage revertMessage = new DevicesRemovedMessage(this, devices);
            TransactionContext context = new TransactionContext(ModuleCreate, createMessage, revertMessage);

            return new CommandResult
            {
                TransactionContext = context,
                Facts = devices,
                UnhandleErrors = true
            };
        }

        /// <summary>
        /// Always true; the state check happens in CheckExecuteParameter, which throws instead of
        /// returning false.
        /// </summary>
        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Only the three module-selected states are accepted. Any other state ends the command
        /// with a CommandException.
        /// </summary>
        protected override bool CheckExecuteParameter(object parameter)
        {
            switch (StateMachineClientApplication.GetCurrentState())
            {
                case ModuleInPortalSelectedState _:
                case ModuleInProjectSelectedState _:
                case ModuleInDialogSelectedState _:
                    return true;
                default:
                    throw new CommandException("Unhandled applicationState.");
            }
        }

        /// <summary>
        /// Builds a fresh Article from module.Mlfb and the device type, so only the MLFB of the
        /// passed module is used. The article and each accessory take IsOrder from the device, not
        /// from the module, and each gets its network interfaces and ports set.
        /// </summary>
        private Article CreateArticlesToDevice(Device targetDevice, IArticle module, IEnumerable<string> accessories)
        {
            // Uses the list as is when it already is one, otherwise materializes it once;
            // duplicate MLFBs are kept.
            IList<string> destinctAccessories = accessories as IList<string> ?? accessories.ToList();
            Article article = SolutionProductHelper.CreateArticle(module.Mlfb, ProductService, targetDevice.DeviceTypeId);
            targetDevice.Add(article, SolutionGraph);

            article.IsOrder = targetDevice.IsOrder; //Verweis auf das Device im Solution Explorer markieren falls es für eine Bestellung vorgesehen ist.

            //Betroffene Komponenten
            SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, SolutionGraph, ProductService);

            IEnumerable<Accessory> accessoryMlfbList = destinctAccessories.Select(SolutionFactory.CreateAccessory);

            foreach (Accessory accessory in accessoryMlfbList)
            {
                article.Add(accessory, SolutionGraph);
                accessory.IsOrder = targetDevice.IsOrder; //Verweis auf das Device im Solution Explorer markieren falls es für eine Bestellung vorgesehen ist.

                //Betroffene Komponenten
                SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(accessory, SolutionGraph, ProductService);
            }

            BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, targetDevice);

            return article;
        }

        /// <summary>
        /// Copies into a fresh graph only the elements reached through outgoing edges from the
        /// device, so the temporary solution and project are left behind when the subgraph is
        /// merged.
        /// </summary>
        private CommandResult CreateDeviceFromTempGraph(ISolutionGraph solutionGraph, Device device)
        {
            ISolutionGraph subGraph = SolutionFactory.CreateGraph();
            GraphFactory graphFactory = new GraphFactory();
            graphFactory.CreateSubGraphFromOutgoingEdges(solutionGraph, subGraph, device, AggregationType.NoElement);

            return AddSubGraphToTarget(subGraph);
        }

        /// <summary>
        /// A non-empty name from the dialog wins. Otherwise the name is built by ModelHelper from
        /// the device type's short text in the current culture, the "{0}_{1}" pattern and the
        /// project's existing devices.
        /// </summary>
        private string CreateDeviceName(string deviceName)
        {
            if (!string.IsNullOrEmpty(deviceName))
            {
                return deviceName;
            }

            string deviceTextShort = ProductService.GetTextShort(DeviceTypeId, LocaleAppComponent.CurrentCulture);
            return ModelHelper.CreateGraphElementName(SolutionGraph.GetDevices(Project), "{0}_{1}", deviceTextShort, true);
        }

        /// <summary>
        /// The module's properties are copied into a new dictionary and passed on with its MLFB and
        /// accessory MLFBs. Null entries returned by the helper are filtered out.
        /// </summary>
        private IEnumerable<Article> CreatePluggedModule(Slot plugableSlot, IArticle module, IEnumerable<string> accessoryMlfbs)
        {
            Dictionary<string, object> properties = module.GetPropertyDictionary().ToDictionary(property => property.Key, property => property.Value);

            return BusinessCommandHelper
                .CreateArticlesToSlot(plugableSlot, ProductService, SolutionGraph, module.Mlfb, properties, accessoryMlfbs, 1)
                .Where(item => null != item);
        }
        /// <summary>
        /// Builds the device in a throwaway graph and copies it into the project at the end. The
        /// first rack MLFB for the device type is used, and with none the command throws.
        /// </summary>
        private CommandResult CreatePluggedModuleInNewDevice(string deviceName)
        {
            string deviceNewName = CreateDeviceName(deviceName);

            string rackMlfb = Mlfbs.GetRacksForDeviceType(DeviceTypeId, ProductService).FirstOrDefault();
            if (rackMlfb == null)
            {
                throw new CommandException("No Rack found");
            }

            ISolutionGraph graph = SolutionFactory.CreateGraphWithSolutionAndProject("tempSolution", "tempProject");

            Solution solution = graph.GetSolution();
            Project project = graph.GetProjects(solution).FirstOrDefault();

            Device device = SolutionFactory.CreateDevice(deviceNewName, DeviceTypeId);
            ProjectHelper.AddDevice(graph, project, device);

            IEnumerable<Slot> slots = CreateRackAndSlots(rackMlfb, graph, device);
            // The device was created with DeviceTypeId, so this compares the same value. For
            // S7_1200 the slots are tried in name order, not rack order.
            if (device.DeviceTypeId == "S7_1200")
            {
                slots = slots.OrderBy(slot => slot.Name);
            }
            // Materialized once. IsPluggable reads occupancy from the graph, so a slot filled by
            // an earlier module is skipped for later ones.
            List<Slot> pluggableSlots = slots.ToList();

            foreach (ArticleWithAccessories value in Modules)
            {
                // Type "M" entries are plugged into the first allowed free slot, or attached to
                // the device if none fits. Every other entry, memory cards included, becomes an
                // accessory on the device, and its AccessoryMlfbs are not read.
                if (ProductService.GetArticleType(value.Mlfb) == "M")
                {
                    Module module = SolutionFactory.CreateModule(value.Mlfb);
                    module.IsOrder = true;

                    Slot plugableSlot = pluggableSlots.FirstOrDefault(slot => IsPluggable(graph, slot, module));

                    if (null != plugableSlot)
                    {
                        plugableSlot.Add(module, graph);
                    }
                    else
                    {
                        device.Add(module, graph);
                    }

                    AddAccessoriesToArticle(value.AccessoryMlfbs, graph, module);
                    SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(module, graph, ProductService);
                }
                else
                {
                    Accessory accessory = SolutionFactory.CreateAccessory(value.Mlfb);
                    accessory.IsOrder = true;
                    device.Add(accessory, graph);
                }
            }

            return CreateDeviceFromTempGraph(graph, device);

        }
        /// <summary>
        /// Returns the created articles for the created-message. Memory cards are handled in place
        /// and are never added to the returned list.
        /// </summary>
        private List<Article> CreatePluggedModules(Device device)
        {
            List<Article> modules = new List<Article>();

            // Racks are tried in the order returned. A module goes into the first allowed free
            // slot of the first rack that has one.
            List<Rack> racksToPlug = device.GetArticlesUnplugged<Rack>(SolutionGraph).ToList();

            foreach (ArticleWithAccessories value in Modules)
            {
                if (ProductService.GetArticleType(value.Mlfb) == "M")
                {
                    // Is Module
                    Module module = SolutionFactory.CreateModule(value.Mlfb);
                    module.IsOrder = true;

                    bool isPlugged = false;
                    foreach (Rack rack in racksToPlug)
                    {
                        var slots = rack.GetSlots(SolutionGraph);

                        // Uses the command's DeviceTypeId rather than the device's own, to choose
                        // name order for S7_1200.
                        if (DeviceTypeId == "S7_1200")
                        {
                            slots = slots.OrderBy(slot => slot.Name);
                        }

                        Slot plugableSlot = slots.FirstOrDefault(slot => IsPluggable(SolutionGraph, slot, module));

                        if (null != plugableSlot)
                        {
                            modules.AddRange(CreatePluggedModule(plugableSlot, module, value.AccessoryMlfbs));
                            isPlugged = true;
                            break;
                        }
                    }

                    if (!isPlugged)
                    {
                        modules.Add(CreateUnpluggedModule(device, module, value.AccessoryMlfbs));
                    }
                }
                else if (ProductService.IsMemberOfArticleGroup(value.Mlfb, "MemoryCard"))
                {
                    // Is RIC
                    List<Module> cpus = device.GetArticlesAllWithOrderOnly<Module>(SolutionGraph).Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu")).ToList();
                    // Only ordered CPU-group modules count. The new accessory is created before
                    // the open-controller check, so a skipped card leaves it unused.
                    IEnumerable<Module> openControllers = cpus.Where(cpu => ProductService.IsMemberOfArticleGroup(cpu.Mlfb, "OpenController"));
                    IEnumerable<Accessory> deviceRicOrMmcCardAccessories = device.GetArticlesAllWithOrderOnly<Accessory>(SolutionGraph).Where(acc => ProductService.IsMemberOfArticleGroup(acc.Mlfb, "MemoryCard"));

                    Accessory accessory = SolutionFactory.CreateAccessory(value.Mlfb);
                    accessory.IsOrder = true;

                    // When the device has an open controller, this memory card is skipped and the
                    // loop goes on with the next entry in Modules.
                    if (openControllers.Any())
                    {
                        continue;
                    }

                    // Without a CPU the card replaces device-level memory cards; with one, it
                    // replaces those on the first CPU.
                    if (!cpus.Any())
                    {
                        AddRicToDevice(device, deviceRicOrMmcCardAccessories, accessory);
                    }
                    else
                    {
                        AddRicToCpu(cpus, deviceRicOrMmcCardAccessories, accessory);
                    }
                }
                else
                {
                    // Is Accessory
                    Module accessory = SolutionFactory.CreateModule(value.Mlfb);
                    // The Module only carries the MLFB here, because CreateArticlesToDevice builds
                    // its own Article from it.
                    modules.Add(CreateUnpluggedModule(device, accessory, value.AccessoryMlfbs));
                }
            }

            return modules;
        }
        /// <summary>
        /// Unlike the new-device path, the context gets no revert message here. Facts holds only
        /// the target device.
        /// </summary>
        private CommandResult CreatePluggedModulesInExistingDevice(Device device)
        {
            List<Article> createdModules = CreatePluggedModules(device);
            // Only Module instances reach the message; other Article types in the list are
            // filtered out.
            ModuleCreatedMessage createMessage = new ModuleCreatedMessage(this, createdModules.OfType<Module>());

            TransactionContext context = new TransactionContext(ModuleCreate, createMessage, null);

            _changedDevice = device;
            return new CommandResult
            {
                TransactionContext = context, Facts = new[] { device },
                UnhandleErrors = true
            };
        }

        /// <summary>
        /// The rack is always named "Rack_1" and marked central. For S7_1200 and ET200_SP the
        /// proposed order quantity is 0, for other types 1.
        /// </summary>
        private IEnumerable<Slot> CreateRackAndSlots(string rackMlfb, ISolutionGraph solutionGraph, Device device)
        {
            Rack rack = SolutionFactory.CreateRack(rackMlfb);
            rack.Name = "Rack_1";
            rack.RackType = "Central";
            rack.AddProperty("RackLength", "Auto");
            rack.IsOrder = true;
            rack.ProposedOrderQuantity = DeviceTypeId == "S7_1200" || DeviceTypeId == "ET200_SP" ? 0 : 1; 

            device.Add(rack, solutionGraph);

            // Slot types are queried for the central rack type first and ordered by their position
            // in the rack.
            IOrderedEnumerable<SlotType> slotTypes = ProductService.GetSlotTypes(rackMlfb, DeviceTypeId, rack.RackType).OrderBy(item => item.SlotPositionInRack);

            // With no central-specific slot types, the query is repeated without a rack type.
            if (!slotTypes.Any())
            {
                slotTypes = ProductService.GetSlotTypes(rackMlfb, DeviceTypeId, null).OrderBy(item => item.SlotPositionInRack);
            }

            foreach (Slot slot in slotTypes.Select(SolutionFactory.CreateSlot))
            {
                rack.Add(slot, solutionGraph);
            }

            // Slots are read back from the graph rather than taken from the factory results.
            return rack.GetSlots(solutionGraph).ToList();
        }

        private Article CreateUnpluggedModule(Device device, IArticle module, IEnumerable<string> accessoryMlfbs)
        {
            return CreateArticlesToDevice(device, module, accessoryMlfbs);
        }

        /// <summary>
        /// Gives the selector the device type and the project's devices of that type. The filter is
        /// lazy and runs when the sequence is enumerated.
        /// </summary>
        private object[] GetExitingDeviceSelectorAdditionalInformation()
        {
            IEnumerable<Device> devicesWithId = ProjectHelper.GetDevices(SolutionGraph, Project);

            return new object[]
            {
                DeviceTypeId,
                devicesWithId.Where(device => device.DeviceTypeId == DeviceTypeId)
            };
        }

        /// <summary>
        /// A slot qualifies only if it holds no module or accessory in the given graph and the
        /// product service allows this MLFB there for the command's device type.
        /// </summary>
        private bool IsPluggable(ISolutionGraph solutionGraph, Slot slot, Article module)
        {
            bool isSlotFree = !slot.HasModuleOrAccessory(solutionGraph);
            bool isValidModuleForSlot = ProductService.AllowToSelectSlot(slot, module.Mlfb, true, DeviceTypeId, solutionGraph);
            return isSlotFree && isValidModuleForSlot;
        }

        /// <summary>
        /// Unsubscribing first means only the first result is handled, even if the command runs
        /// again later.
        /// </summary>
        private void OnSelectExistingDeviceResultTechMessage(SelectExistingDeviceResultTechMessage message)
        {
            Messenger.Unsubscribe<SelectExistingDeviceResultTechMessage>(OnSelectExistingDeviceResultTechMessage);

            // Neither a device nor a name means the dialog was left without a choice.
            // _commandResult stays as it is, which leads to a rollback when it is still null.
            if (null == message.Device && message.DeviceName == null)
            {
                return;
            }

            // A name without a device builds a new device; a device means adding to it.
            _commandResult = null == message.Device ?
                CreatePluggedModuleInNewDevice(message.DeviceName) :
                CreatePluggedModulesInExistingDevice(message.Device);
        }

        protected override CommandResult ExecuteInternal(object parameter)
        {
            // Subscribes before Process so that a result published while the dialog message is
            // processed is caught.
            Messenger.Subscribe<SelectExistingDeviceResultTechMessage>(OnSelectExistingDeviceResultTechMessage);

            // The as-cast gives null for other states, and null matches no case, so it reaches the
            // default branch and throws.
            ApplicationModuleSelectedState currentState = StateMachineClientApplication.GetCurrentState() as ApplicationModuleSelectedState;

            string originatingView;
            switch (currentState)
            {
                case ModuleInPortalSelectedState _:
                    originatingView = "Portal";
                    break;
                case ModuleInProjectSelectedState _:
                    originatingView = "Project";
                    break;
                case ModuleInDialogSelectedState moduleInDialogState:
                    originatingView = moduleInDialogState.View;
                    break;
                default:
                    throw new CommandException("Unhandled applicationState.");
            }

            ModuleInDialogSelectedState dialogSelectedState = currentState as ModuleInDialogSelectedState;
            // In the dialog state the module behind the dialog is reported; otherwise the state's
            // own module is used.
            string applicationModuleName = null != dialogSelectedState ? dialogSelectedState.BackgroundAppModule : currentState.AppModule;

            // Opens the "ExistingDeviceSelector" dialog from the originating view, with an empty
            // placeholder project.
            DialogModuleSelectedTechMessage message = new DialogModuleSelectedTechMessage(this,
                                                                                     "ExistingDeviceSelector",
                                                                                     applicationModuleName,
                                                                                     originatingView, new Project(""))
            {
                AdditionalInformation = GetExitingDeviceSelectorAdditionalInformation()
            };

            StateMachineClientApplication.Process(message);

            // With no result stored, a rollback result is returned so that nothing is committed.
            return _commandResult ?? new CommandResult {Rollback = true};
        }
    }
}
