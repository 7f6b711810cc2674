using System;
using System.Collections.Generic;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Defines the graph holding a solution with its projects, devices, racks, slots and articles.
    /// </summary>
    public interface ISolutionGraph : IGraph, IGraph<IGraph, INode, IEdge>, Cyravex.ComponentModel.INotifyObjectChanged, Cyravex.ICloneableAndUpdateable, ICloneable, Cyravex.IUpdateable
    {
        /// <summary>
        /// Raised for every change of the graph before ObjectChanged, for listeners that must see the
        /// change first (automatic undo).
        /// </summary>
        event Cyravex.ComponentModel.ObjectChangedEventHandler PriorityObjectChanged;

        /// <summary>
        /// Adds the solution.
        /// </summary>
        void Add(Solution solution);

        /// <summary>
        /// Adds the solution with the given projects.
        /// </summary>
        void Add(Solution solution, params Project[] project);

        /// <summary>
        /// Adds the accessory to the device.
        /// </summary>
        void AddAccessory(Device device, Accessory accessory);

        /// <summary>
        /// Adds the accessory to the module.
        /// </summary>
        void AddAccessory(Module module, Accessory accessory);

        /// <summary>
        /// Adds the module to the device.
        /// </summary>
        void AddModule(Device device, Module module);

        /// <summary>
        /// Anonymizes the graph.
        /// </summary>
        void AnonymizeGraph();

        /// <summary>
        /// Creates an accessory for the device.
        /// </summary>
        Accessory CreateAccessory(Device device, string mlfb);

        /// <summary>
        /// Creates an accessory for the module.
        /// </summary>
        Accessory CreateAccessory(Module module, string mlfb);

        /// <summary>
        /// Creates a device in the project.
        /// </summary>
        Device CreateDevice(Project project, string name, string deviceType);

        /// <summary>
        /// Creates a module for the device.
        /// </summary>
        Module CreateModule(Device device, string mlfb);

        /// <summary>
        /// Creates a module in the slot.
        /// </summary>
        Module CreateModule(Slot slot, string mlfb);

        /// <summary>
        /// Creates an order delta for the device.
        /// </summary>
        OrderDelta CreateOrderDelta(Device device, string mlfb);

        /// <summary>
        /// Creates a project in the solution.
        /// </summary>
        Project CreateProject(Solution solution, string name);

        /// <summary>
        /// Creates a rack for the device.
        /// </summary>
        Rack CreateRack(Device device, string mlfb);

        /// <summary>
        /// Creates a slot in the rack.
        /// </summary>
        Slot CreateSlot(Rack rack);

        /// <summary>
        /// Creates a named slot in the rack.
        /// </summary>
        Slot CreateSlot(Rack rack, string name);

        /// <summary>
        /// Creates a slot at the given position in the rack.
        /// </summary>
        Slot CreateSlot(Rack rack, int slotPositionInRack);

        /// <summary>
        /// Creates a named slot at the given position in the rack.
        /// </summary>
        Slot CreateSlot(Rack rack, string name, int slotPositionInRack);

        /// <summary>
        /// Creates slots with the given names in the rack.
        /// </summary>
        IEnumerable<Slot> CreateSlots(Rack rack, IEnumerable<string> slotNames);

        /// <summary>
        /// Creates a solution.
        /// </summary>
        Solution CreateSolution(string name);

        /// <summary>
        /// Creates a sub graph from the outgoing edges of the identifiable.
        /// </summary>
        ISolutionGraph CreateSubGraphFromOutgoingEdges(Identifiable identifiable);

        /// <summary>
        /// Determines whether the identifiable exists.
        /// </summary>
        bool ExistsIdentifiable(Identifiable identifiable);

        /// <summary>
        /// Determines whether the identifiable exists.
        /// </summary>
        bool ExistsIdentifiable(Cyravex.IIdentifiable<string> identifiable);

        /// <summary>
        /// Determines whether an identifiable matching the predicate exists.
        /// </summary>
        bool ExistsIdentifiable(Func<Identifiable, bool> predicate);

        /// <summary>
        /// Determines whether the association exists.
        /// </summary>
        bool ExistsIdentifiableAssociation(IdentifiableAssociation association);

        /// <summary>
        /// Gets the accessories of the device.
        /// </summary>
        IEnumerable<Accessory> GetAccessories(Device device);

        /// <summary>
        /// Gets the accessories of the module.
        /// </summary>
        IEnumerable<Accessory> GetAccessories(Module module);

        /// <summary>
        /// Gets the accessories of the module including order only accessories.
        /// </summary>
        IEnumerable<Accessory> GetAccessoriesIncludingOrderOnly(Module module);

        /// <summary>
        /// Gets all projects in the graph.
        /// </summary>
        IEnumerable<Project> GetAllProjectsInGraph();

        /// <summary>
        /// Gets the articles of the device.
        /// </summary>
        IEnumerable<Article> GetArticles(Device device);

        /// <summary>
        /// Gets the articles of the device including order articles.
        /// </summary>
        IEnumerable<Article> GetArticlesIncludingOrderArticles(Device device);

        /// <summary>
        /// Gets the device of the identifiable.
        /// </summary>
        Device GetDevice(Identifiable identifiable);

        /// <summary>
        /// Gets the device of the association.
        /// </summary>
        Device GetDevice(IdentifiableAssociation association);

        /// <summary>
        /// Gets the devices of the project.
        /// </summary>
        IEnumerable<Device> GetDevices(Project project);

        /// <summary>
        /// Gets all devices.
        /// </summary>
        IEnumerable<Device> GetDevices();

        /// <summary>
        /// Gets the module of the article.
        /// </summary>
        Module GetModule(Article article);

        /// <summary>
        /// Gets the module in the slot.
        /// </summary>
        Module GetModule(Slot slot);

        /// <summary>
        /// Gets the modules of the device.
        /// </summary>
        IEnumerable<Module> GetModules(Device device);

        /// <summary>
        /// Gets the order deltas of the identifiable.
        /// </summary>
        IEnumerable<OrderDelta> GetOrderDeltas(Identifiable identifiable);

        /// <summary>
        /// Gets the parents of the given type.
        /// </summary>
        IEnumerable<T> GetParents<T>(Identifiable child);

        /// <summary>
        /// Gets the plant configurations.
        /// </summary>
        IEnumerable<Device> GetPlantConfigurations();

        /// <summary>
        /// Gets the predecessor of the slot.
        /// </summary>
        Slot GetPredecessorSlot(Slot slot);

        /// <summary>
        /// Gets the project of the identifiable.
        /// </summary>
        Project GetProject(Identifiable identifiable);

        /// <summary>
        /// Gets the project of the association.
        /// </summary>
        Project GetProject(IdentifiableAssociation identifiable);

        /// <summary>
        /// Gets the projects of the solution.
        /// </summary>
        IEnumerable<Project> GetProjects(Solution solution);

        /// <summary>
        /// Gets the rack of the slot.
        /// </summary>
        Rack GetRack(Slot slot);

        /// <summary>
        /// Gets the racks of the device.
        /// </summary>
        IEnumerable<Rack> GetRacks(Device device);

        /// <summary>
        /// Gets the slot of the article.
        /// </summary>
        Slot GetSlot(Article article);

        /// <summary>
        /// Gets the slot at the given position in the rack.
        /// </summary>
        Slot GetSlot(Rack rack, int slotPosition);

        /// <summary>
        /// Gets the slots of the article.
        /// </summary>
        IEnumerable<Slot> GetSlots(Article article);

        /// <summary>
        /// Gets the solution.
        /// </summary>
        Solution GetSolution();

        /// <summary>
        /// Determines whether the slot holds a module.
        /// </summary>
        bool HasModule(Slot slot);

        /// <summary>
        /// Plugs the articles into the device.
        /// </summary>
        void Plug(Device device, params Article[] article);

        /// <summary>
        /// Plugs the rack into the device at the given position.
        /// </summary>
        void Plug(Device device, Rack rack, int rackPositionInDevice);

        /// <summary>
        /// Plugs the accessories into the module.
        /// </summary>
        void Plug(Module module, params Accessory[] accessory);

        /// <summary>
        /// Plugs the devices into the project.
        /// </summary>
        void Plug(Project project, params Device[] device);

        /// <summary>
        /// Plugs the slot into the rack at the given position.
        /// </summary>
        void Plug(Rack rack, Slot slot, int slotPositionInRack);

        /// <summary>
        /// Plugs the article into the slot.
        /// </summary>
        void Plug(Slot slot, Article article);

        /// <summary>
        /// Removes the node.
        /// </summary>
        void Remove(INode node);

        /// <summary>
        /// Removes the association.
        /// </summary>
        void Remove(IdentifiableAssociation association);

        /// <summary>
        /// Removes the identifiables.
        /// </summary>
        void Remove(IEnumerable<Identifiable> identifiables);

        /// <summary>
        /// Removes all devices of the project.
        /// </summary>
        void RemoveAllDevices(Project project);

        /// <summary>
        /// Removes all projects of the solution.
        /// </summary>
        void RemoveAllProjects(Solution solution);

        /// <summary>
        /// Unplugs the identifiables.
        /// </summary>
        void UnPlug(params Identifiable[] identifiables);
    }
}
