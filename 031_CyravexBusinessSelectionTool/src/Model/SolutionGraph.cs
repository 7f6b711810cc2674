using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

namespace Cyravex.Business.SelectionTool.Model
{
	/// <summary>
	/// Represents the model of the projecting tool.
	/// </summary>
	/// <remarks>
	/// The root node of the solution graph is the <see cref="Solution"/> node,
	/// see <see cref="Add(Solution)"/> for an example.
	/// Like every graph, the solution graph can only contain unique elements.
	/// Due to this, the solution graph can not hold two sites with the same name.
	/// </remarks>
	[Serializable]
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Neccessary")]
	public class SolutionGraph : Graph.Graph, ISolutionGraph
	{
		#region events

		/// <summary>
		/// Raised with the parent node after Plug of device, module, project or solution. In the
		/// code shown, OnPlugged is the only subscriber.
		/// </summary>
		private event System.Action<Node> Plugged;

		[field: NonSerialized]
		public event Cyravex.ComponentModel.ObjectChangedEventHandler PriorityObjectChanged;

		/// <summary>
		/// Priority listeners hear of a change before the ObjectChanged listeners.
		/// </summary>
		protected override void InvokeObjectChanged(object sender, Cyravex.ComponentModel.ObjectChangedEventArgs args)
		{
			PriorityObjectChanged?.Invoke(sender, args);
			base.InvokeObjectChanged(sender, args);
		}

		#endregion

		#region constructors

		public SolutionGraph()
			: base()
		{
			// The elements' changes (a device's properties) reach the graph's listeners: the shell's change tracking
			// and the plug-in commands. Opened files come through this constructor (SolutionGraphFactory) too.
			this.RaiseAggregatesObjectChanged = true;
			this.Plugged += this.OnPlugged;
		}

		/// <summary>
		/// Does not subscribe OnPlugged, so Plugged stays null on a deserialized graph. The null
		/// checks before raising it cover this case.
		/// </summary>
		protected SolutionGraph(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		#endregion

		#region interface methods

		#region ISolutionGraph

		/// <summary>
		/// Adds <see cref="Project"/>s to a <see cref="Solution"/>.
		/// </summary>
		/// <param name="solution">Is the <see cref="Solution"/>.</param>
		/// <param name="project">Is the <see cref="Project"/>.</param>
		/// <exception cref="ArgumentNullException">If solution, project or project is null.</exception>
		/// <exception cref="SolutionGraphException">If solution does not exist.</exception>
		public void Add(Solution solution, params Project[] project)
		{
			if (null == solution) throw new ArgumentNullException("solution");
			if (null == project) throw new ArgumentNullException("project");
			// The solution must already be a node. ExistsEdge keeps repeated calls from adding a
			// second association to the same project.
			if (false == this.ExistsNode(solution)) throw new SolutionGraphException("solution does not exist");

			foreach (var item in project)
			{
				this.AddNode(item);

				if (false == this.ExistsEdge(solution, item))
					this.AddEdge(SolutionFactory.CreateIdentifiableAssociation(solution, item));
			}
		}

		/// <summary>
		/// Adds a <see cref="Solution"/> node to <see cref="ISolutionGraph"/>.
		/// </summary>
		/// <param name="solution">Is the <see cref="Solution"/>.</param>
		/// <exception cref="ArgumentNullException">If solution is null.</exception>
		/// <exception cref="SolutionGraphException">If solution exists.</exception>
		public void Add(Solution solution)
		{
			if (null == solution) throw new ArgumentNullException("solution");
			// Only one Solution per graph is allowed. GetSolution takes the first node typed
			// "Solution" and relies on this.
			if (this.ExistsIdentifiable(i => i.Type == "Solution")) throw new SolutionGraphException("solution exists");
			if (null != this.GetSolution()) throw new SolutionGraphException("solution already exists");

			this.AddNode(solution);
		}

		public override object Clone()
		{
			var factory = new SolutionGraphFactory();
			// The clone is created and filled by SolutionGraphFactory. This graph is not changed.
			var clonedGraph = ((AbstractGraphFactory<IGraph, INode, IEdge>)factory).CreateGraph();

			((AbstractGraphFactory<IGraph, INode, IEdge>)factory).CloneGraph(this, clonedGraph);

			return clonedGraph;
		}

		/// <summary>
		/// Creates a new <see cref="Accessory"/> and adds it to a <see cref="Device"/>.
		/// </summary>
		/// <param name="device">Is the <see cref="Device"/>.</param>
		/// <param name="mlfb">Is the <see cref="Accessory"/> Id.</param>
		/// <returns>Returns the new <see cref="Accessory"/>.</returns>
		/// <exception cref="ArgumentNullException">If device or mlfb is null.</exception>
		/// <exception cref="SolutionGraphException">If device is null.</exception>
		public Accessory CreateAccessory(Device device, string mlfb)
		{
			var item = SolutionFactory.CreateAccessory(mlfb);

			this.Add(device, item);
			// Must follow Add: before the edge exists, no parent device can be found and
			// SetIsOrderFromParentDevice throws.
			this.SetIsOrderFromParentDevice(item);

			return item;
		}

		/// <summary>
		/// Creates a new <see cref="Accessory"/> and adds it to a <see cref="Module"/>.
		/// </summary>
		/// <param name="module">Is the <see cref="Module"/>.</param>
		/// <param name="mlfb">Is the mlfb number.</param>
		/// <returns>Returns the new <see cref="Accessory"/>.</returns>
		/// <exception cref="ArgumentNullException">If module or mlfb is null.</exception>
		/// <exception cref="SolutionGraphException">If device is null.</exception>
		public Accessory CreateAccessory(Module module, string mlfb)
		{
			Accessory item = SolutionFactory.CreateAccessory(mlfb);

			// The module must itself hang below a device, directly or through a rack slot, or
			// setting IsOrder throws after the accessory was added.
			this.Add(module, item);
			this.SetIsOrderFromParentDevice(item);

			return item;
		}

		/// <summary>
		/// Creates a new <see cref="OrderDelta"/> and adds it to a <see cref="Device"/>.
		/// </summary>
		/// <param name="device">Is the <see cref="Device"/>.</param>
		/// <param name="mlfb">Is the mlfb number.</param>
		/// <returns>Returns the <see cref="OrderDelta"/>.</returns>
		/// <exception cref="ArgumentNullException">If device or mlfb is null.</exception>
		/// <exception cref="SolutionGraphException">If device is null.</exception>
		public OrderDelta CreateOrderDelta(Device device, string mlfb)
		{
			// Unlike modules, racks and accessories, an OrderDelta does not take over the device's
			// IsOrder flag.
			var item = SolutionFactory.CreateOrderDelta(mlfb);

			this.Add(device, item);

			return item;
		}

		/// <summary>
		/// Creates a new <see cref="Device"/> and adds it to a <see cref="Project"/>.
		/// </summary>
		/// <param name="project">Is the <see cref="Project"/>.</param>
		/// <param name="name">Is the <see cref="Module"/> name.</param>
		/// <param name="deviceType">Is the <see cref="Device"/> type.</param>
		/// <returns>Returns the <see cref="Device"/>.</returns>
		/// <exception cref="ArgumentNullException">If project, name or deviceType is null.</exception>
		/// <exception cref="SolutionGraphException">If solution is null.</exception>
		public Device CreateDevice(Project project, string name, string deviceType)
		{
			var item = SolutionFactory.CreateDevice(name, deviceType);

			this.Add(project, item);

			return item;
		}

		/// <summary>
		/// Creates a new <see cref="Module"/> and adds it to a <see cref="Device"/>.
		/// </summary>
		/// <param name="device">Is the <see cref="Device"/>.</param>
		/// <param name="mlfb">Is the mlfb number.</param>
		/// <returns>Returns the new <see cref="Module"/>.</returns>
		/// <exception cref="ArgumentNullException">If device or mlfb is null.</exception>
		/// <exception cref="SolutionGraphException">If device is null.</exception>
		public Module CreateModule(Device device, string mlfb)
		{
			var item = SolutionFactory.CreateModule(mlfb);

			this.Add(device, item);
			this.SetIsOrderFromParentDevice(item);

			return item;
		}

		public void AddModule(Device device, Module module)
		{
			this.Add(device, module);
			this.SetIsOrderFromParentDevice(module);
		}

		/// <summary>
		/// Anonymzes the graph.
		/// </summary>
		public void AnonymizeGraph()
		{
			// Applies to every node, not only the solution. Afterwards each node holds "." as
			// Editor.
			Nodes.ForEach(n => n.RemoveProperty("Editor"));
			Nodes.ForEach(n => n.SetProperty("Editor", ".", true));

			foreach (var item in this.Nodes)
			{
				if (item is Solution)
				{
					var solution = item as Solution;

					// Editor, notes, status and version of each revision are replaced by "." and
					// handed back through UpdateRevisionDetails, together with the two contact
					// fields below. Names and other properties are left as they are.
					foreach (var revision in solution.GetRevisionHistory())
					{
						revision.Editor = ".";
						revision.Notes = ".";
						revision.Status = ".";
						revision.Version = ".";
						solution.UpdateRevisionDetails(revision);
					}

					solution.CustomerContact = ".";
					solution.EditorContact = ".";
				}
			}
		}

		/// <summary>
		/// Adds an accessory to a module.
		/// </summary>
		/// <param name="module">Is the <see cref="Module"/>.</param>
		/// <param name="accessory">Is the <see cref="Accessory"/>.</param>
		/// <exception cref="ArgumentNullException">If module or accessory is null.</exception>
		/// <exception cref="SolutionGraphException">If module does not exist.</exception>
		public void AddAccessory(Module module, Accessory accessory)
		{
			this.Add(module, accessory);
			this.SetIsOrderFromParentDevice(accessory);
		}
		
		/// <summary>
		/// Adds an accessory to a device.
		/// </summary>
		/// <param name="device">Is the <see cref="Device"/>.</param>
		/// <param name="accessory">Is the <see cref="Accessory"/>.</param>
		/// <exception cref="ArgumentNullException">If device or accessory is null.</exception>
		/// <exception cref="SolutionGraphException">If device does not exist.</exception>
		public void AddAccessory(Device device, Accessory accessory)
		{
			this.Add(device, accessory);
			this.SetIsOrderFromParentDevice(accessory);
		}

		/// <summary>
		/// Creates a new <see cref="Module"/> and adds it to a slot.
		/// </summary>
		/// <param name="slot">Is the <see cref="Slot"/>.</param>
		/// <param name="mlfb">Is the <see cref="Module"/> id.</param>
		/// <returns>Returns the <see cref="Module"/>.</returns>
		/// <exception cref="ArgumentNullException">If slot or mlfb is null.</exception>
		public Module CreateModule(Slot slot, string mlfb)
		{
			// The slot edge must already exist. The new module becomes the slot's target,
			// replacing any previous target.
			var module = SolutionFactory.CreateModule(mlfb);

			this.Add(slot, module);
			this.SetIsOrderFromParentDevice(module);

			return module;
		}

		/// <summary>
		/// Creates a new <see cref="Project"/> and adds it to a <see cref="Solution"/>.
		/// </summary>
		/// <param name="solution">Is the <see cref="Solution"/>.</param>
		/// <param name="name">Is the name of the <see cref="Project"/>.</param>
		/// <returns>Returns the <see cref="Project"/>.</returns>
		/// <exception cref="ArgumentNullException">If solution or name is null.</exception>
		/// <exception cref="SolutionGraphException">If solution is null.</exception>
		public Project CreateProject(Solution solution, string name)
		{
			var item = SolutionFactory.CreateProject(name);

			this.Add(solution, item);

			return item;
		}

		/// <summary>
		/// Creates a new <see cref="Rack"/> and adds it to a <see cref="Device"/>.
		/// </summary>
		/// <param name="device">Is the <see cref="Device"/>.</param>
		/// <param name="mlfb">Is the mlfb number.</param>
		/// <returns>Returns the new <see cref="Rack"/>.</returns>
		/// <exception cref="ArgumentNullException">If device or mlfb is null.</exception>
		/// <exception cref="SolutionGraphException">If device is null.</exception>
		public Rack CreateRack(Device device, string mlfb)
		{
			var item = SolutionFactory.CreateRack(mlfb);

			this.Add(device, item);
			this.SetIsOrderFromParentDevice(item);

			return item;
		}

		/// <summary>
		/// Creates a <see cref="Slot"/> and adds it to a <see cref="Rack"/>. The <see cref="Slot"/> will be added in the end.
		/// </summary>
		/// <param name="rack">Is the <see cref="Rack"/>.</param>
		/// <returns>Returns the <see cref="Slot"/>.</returns>
		/// <exception cref="ArgumentNullException">If rack is null.</exception>
		public Slot CreateSlot(Rack rack)
		{
			var item = SolutionFactory.CreateSlot();

			this.Add(rack, item);

			return item;
		}

		/// <summary>
		/// Creates a <see cref="Slot"/> and adds it to a <see cref="Rack"/>. The <see cref="Slot"/> will be added in the end.
		/// </summary>
		/// <param name="rack">Is the <see cref="Rack"/>.</param>
		/// <param name="name">Is the name of the <see cref="Slot"/>.</param>
		/// <returns>Returns the <see cref="Slot"/>.</returns>
		/// <exception cref="ArgumentNullException">If rack is null.</exception>
		public Slot CreateSlot(Rack rack, string name)
		{
			var item = SolutionFactory.CreateSlot();
			item.Name = name;

			this.Add(rack, item);

			return item;
		}

		/// <summary>
		/// Creates numerous <see cref="Slot"/> and adds them to a <see cref="Rack"/>. The <see cref="Slot"/> will be added in the end.
		/// </summary>
		/// <param name="rack">Is the <see cref="Rack"/>.</param>
		/// <param name="slotNames">Are the names of the <see cref="Slot"/>s.</param>
		/// <returns>Returns the <see cref="Slot"/>.</returns>
		/// <exception cref="ArgumentNullException">If rack is null.</exception>
		public IEnumerable<Slot> CreateSlots(Rack rack, IEnumerable<string> slotNames)
		{
			var slots = new List<Slot>();

			// Each name is added in its own call, so each slot is numbered from a fresh count. For
			// example, 2 existing slots and names "A", "B" give positions 2 and 3. If slotNames is
			// empty, the rack is not checked and an empty list is returned.
			foreach (var slotName in slotNames)
			{
				var item = SolutionFactory.CreateSlot();
				item.Name = slotName;

				this.Add(rack, item);

				slots.Add(item);
			}

			return slots;
		}

		/// <summary>
		/// Creates a <see cref="Slot"/> and adds it to a <see cref="Rack"/>.
		/// </summary>
		/// <param name="rack">Is the <see cref="Rack"/>.</param>
		/// <param name="slotPositionInRack">Is the <see cref="Slot"/> position in the <see cref="Rack"/>.</param>
		/// <returns>Returns the <see cref="Slot"/>.</returns>
		/// <exception cref="ArgumentNullException">If rack is null.</exception>
		public Slot CreateSlot(Rack rack, int slotPositionInRack)
		{
			if (null == rack) throw new ArgumentNullException("rack");

			var item = SolutionFactory.CreateSlot();

			// Unlike the overloads without a position, the given position is used as is. Gaps and
			// positions already taken are not checked.
			this.Add(rack, item, slotPositionInRack);

			return item;
		}

		/// <summary>
		/// Creates a <see cref="Slot"/> and adds it to a <see cref="Rack"/>.
		/// </summary>
		/// <param name="rack">Is the <see cref="Rack"/>.</param>
		/// <param name="name">Is the name of the <see cref="Slot"/>.</param>
		/// <param name="slotPositionInRack">Is the <see cref="Slot"/> position in the <see cref="Rack"/>.</param>
		/// <returns>Returns the <see cref="Slot"/>.</returns>
		/// <exception cref="ArgumentNullException">If rack is null.</exception>
		public Slot CreateSlot(Rack rack, string name, int slotPositionInRack)
		{
			if (null == rack) throw new ArgumentNullException("rack");

			var item = SolutionFactory.CreateSlot();
			item.Name = name;

			this.Add(rack, item, slotPositionInRack);

			return item;
		}

		/// <summary>
		/// Creates a new <see cref="Solution"/>.
		/// </summary>
		/// <param name="name">Is the name of the <see cref="Solution"/>.</param>
		/// <returns>Returns the <see cref="Solution"/>.</returns>
		public Solution CreateSolution(string name)
		{
			var solution = SolutionFactory.CreateSolution(name);

			this.Add(solution);

			return solution;
		}

		/// <summary>
		/// Creates a sub graph from edges that leaves the <see cref="Module"/> node.
		/// </summary>
		/// <param name="identifiable">Is the element that is the entry node.</param>
		/// <returns>Returns a <see cref="ISolutionGraph"/>.</returns>
		public ISolutionGraph CreateSubGraphFromOutgoingEdges(Identifiable identifiable)
		{
			// The new graph takes over RaiseAggregatesObjectChanged from this graph.
			var result = new SolutionGraph()
			{
				RaiseAggregatesObjectChanged = this.RaiseAggregatesObjectChanged,
			};

			var subGraph = new GraphFactory().CreateSubGraphFromOutgoingEdges(this, result, identifiable);

			var infiniteEdges = new List<IEdge>();

			// Edges with an aggregation other than None that point at a node outside the subgraph
			// are dropped. Edges of aggregation None are kept even when one end lies outside.
			foreach (var edge in subGraph.Edges)
			{
				if (!edge.IsOfAggregation(AggregationType.None))
					if (!subGraph.Nodes.Contains(edge.Source) || !subGraph.Nodes.Contains(edge.Target))
						infiniteEdges.Add(edge);
			}

			// Removal happens after the loop because deleting while enumerating subGraph.Edges
			// would invalidate the enumeration.
			if (infiniteEdges.Any()) subGraph.RemoveEdges(infiniteEdges);

			// Returns null if the factory result is not an ISolutionGraph.
			return subGraph as ISolutionGraph;
		}

		/// <summary>
		/// Determines whether an graph element exists. 
		/// </summary>
		/// <param name="identifiable">Is the <see cref="Identifiable"/>.</param>
		/// <returns>Returns true if the element exists.</returns>
		public bool ExistsIdentifiable(Identifiable identifiable)
		{
			return this.ExistsNode(identifiable);
		}

		/// <summary>
		/// Determines whether an identifiable exists. 
		/// </summary>
		/// <param name="identifiable">Is the identifiable.</param>
		/// <returns>Returns true if the element exists.</returns>
		/// <exception cref="SolutionGraphException">If identifiable is not a node or edge.</exception>
		public bool ExistsIdentifiable(Cyravex.IIdentifiable<string> identifiable)
		{
			// Node is tested before Edge. Any other value, including null, throws
			// SolutionGraphException.
			if (identifiable is Node)
				return this.ExistsNode((Node)identifiable);

			if (identifiable is Edge)
				return this.ExistsEdge((Edge)identifiable);

			throw new SolutionGraphException("identifiable is not from type node or edge");
		}

		/// <summary>
		/// Determines whether an node exists where the predicate resolves. 
		/// </summary>
		/// <param name="predicate">Is the predicate.</param>
		/// <returns>Returns true if the node exists.</returns>
		public bool ExistsIdentifiable(Func<Identifiable, bool> predicate)
		{
			// Nodes that are not Identifiable reach the predicate as null, so the predicate has to
			// accept null.
			return this.Nodes.Any(n => predicate(n as Identifiable));
		}

		/// <summary>
		/// Determines whether an <see cref="IdentifiableAssociation"/> edge exists. 
		/// </summary>
		/// <param name="association">Is the association.</param>
		/// <returns>Returns true if the edge exists.</returns>
		public bool ExistsIdentifiableAssociation(IdentifiableAssociation association)
		{
			return this.ExistsEdge(association);
		}

		/// <summary>
		/// Gets <see cref="Accessories"/> of a <see cref="Device"/>.
		/// </summary>
		/// <param name="device">Is the <see cref="Device"/>.</param>
		/// <returns>Returns <see cref="Accessories"/>.</returns>
		public IEnumerable<Accessory> GetAccessories(Device device)
		{
			// Direct children only. The Type must be exactly "Accessory", and order-only
			// accessories are left out.
			return base.GetNodesFromOutgoingEdges<Accessory>(device).Where(node => node.Type == "Accessory" && !node.IsOrderOnly());
		}

		/// <summary>
		/// Gets <see cref="Accessories"/> of a <see cref="Module"/>.
		/// </summary>
		/// <param name="module">Is the <see cref="Module"/>.</param>
		/// <returns>Returns <see cref="Accessories"/>.</returns>
		public IEnumerable<Accessory> GetAccessories(Module module)
		{
			return base.GetNodesFromOutgoingEdges<Accessory>(module).Where(node => node.Type == "Accessory" && !node.IsOrderOnly());
		}

		/// <summary>
		/// Gets <see cref="Accessories"/> of a <see cref="Module"/>, including order only ones
		/// </summary>
		/// <param name="module">Is the <see cref="Module"/>.</param>
		/// <returns>Returns <see cref="Accessories"/>.</returns>
		public IEnumerable<Accessory> GetAccessoriesIncludingOrderOnly(Module module)
		{
			// Returns all direct Accessory children, including order-only ones and those with
			// another Type string.
			return base.GetNodesFromOutgoingEdges<Accessory>(module);
		}

		/// <summary>
		/// Gets all projects.
		/// </summary>
		/// <returns>Returns a collection of <see cref="Project"/>s.</returns>
		/// <remarks>If the graph does not contain a <see cref="Project"/>, an empty collection is returned.</remarks>
		public IEnumerable<Project> GetAllProjectsInGraph()
		{
			return this.Nodes.OfType<Project>();
		}

		/// <summary>
		/// Gets <see cref="Article"/>s of a <see cref="Device"/>.
		/// </summary>
		/// <param name="device">Is the <see cref="Device"/>.</param>
		/// <returns>Returns <see cref="Article"/>s.</returns>
		public IEnumerable<Article> GetArticles(Device device)
		{
			// Searches all descendants. Nodes typed exactly "Article" are always included. Other
			// Article nodes are included only if they are neither OrderDelta nor order-only. A
			// node typed "Article" that is not an Article instance makes Cast throw.
			return Search<IGraph, INode, IEdge>.BreathFirst.OutgoingNodes(this, device, null).Where(node => node.Type == "Article" || (node is Article && node.Type != "OrderDelta" && !node.IsOrderOnly())).Cast<Article>();
		}

		/// <summary>
		/// Gets <see cref="Article"/>s of a <see cref="Device"/>.
		/// </summary>
		/// <param name="device">Is the <see cref="Device"/>.</param>
		/// <returns>Returns <see cref="Article"/>s.</returns>
		public IEnumerable<Article> GetArticlesIncludingOrderArticles(Device device)
		{
			return Search<IGraph, INode, IEdge>.BreathFirst.OutgoingNodes(this, device, null).OfType<Article>();
		}

		/// <summary>
		/// Gets the <see cref="Device"/>.
		/// </summary>
		/// <param name="identifiable">Is the <see cref="Identifiable"/>.</param>
		/// <returns>Returns the <see cref="Device"/>.</returns>
		public Device GetDevice(Identifiable identifiable)
		{
			// Takes the first Device met when walking upwards breadth-first, or null if there is
			// none.
			return Search<IGraph, INode, IEdge>.BreathFirst.IncomingNodes(this, identifiable, null).OfType<Device>().FirstOrDefault();
		}

		/// <summary>
		/// Gets the <see cref="Device"/>.
		/// </summary>
		/// <param name="association">Is the association.</param>
		/// <returns>Returns the <see cref="Device"/> or null.</returns>
		public Device GetDevice(IdentifiableAssociation association)
		{
			return Search<IGraph, INode, IEdge>.BreathFirst.IncomingNodes(this, association.Source, null).OfType<Device>().FirstOrDefault();
		}

		/// <summary>
		/// Gets <see cref="Devices"/> of a <see cref="Project"/>.
		/// </summary>
		/// <param name="project">Is the <see cref="Project"/>.</param>
		/// <returns>Returns <see cref="Devices"/>.</returns>
		public IEnumerable<Device> GetDevices(Project project)
		{
			return base.GetNodesFromOutgoingEdges<Device>(project);
		}

		/// <summary>
		/// Gets <see cref="Device"/>s from the <see cref="Solution"/>.
		/// </summary>
		/// <returns>Returns <see cref="Device"/>s.</returns>
		public IEnumerable<Device> GetDevices()
		{
			var solution = this.GetSolution();
			if (null == solution) return Enumerable.Empty<Device>();
			// Devices anywhere below the solution, not only the direct children of projects.
			return Search<IGraph, INode, IEdge>.BreathFirst.OutgoingNodes(this, solution, null).OfType<Device>();
		}

		/// <summary>
		/// Gets <see cref="Modules"/> of a <see cref="Device"/>.
		/// </summary>
		/// <param name="device">Is the <see cref="Device"/>.</param>
		/// <returns>Returns <see cref="Modules"/>.</returns>
		public IEnumerable<Module> GetModules(Device device)
		{
			// Direct children only. The Type must be exactly "Module" and not order-only. Modules
			// sitting in rack slots are not returned.
			return base.GetNodesFromOutgoingEdges<Module>(device).Where(node => node.Type == "Module" && !node.IsOrderOnly());
		}

		/// <summary>
		/// Gets the <see cref="Module"/>.
		/// </summary>
		/// <param name="article">Is the <see cref="Article"/>.</param>
		/// <returns>Returns the <see cref="Module"/>.</returns>
		public Module GetModule(Article article)
		{
			return this.GetNodesFromIncomingEdges(article).FirstOrDefault(n => n is Module) as Module;
		}

		/// <summary>
		/// Gets the <see cref="Module"/> of a <see cref="Slot"/>.
		/// </summary>
		/// <param name="slot">Is the <see cref="Slot"/>.</param>
		/// <returns>Returns the <see cref="Module"/>.</returns>
		/// <exception cref="ArgumentNullException">If slot is null.</exception>
		public Module GetModule(Slot slot)
		{
			if (null == slot) throw new ArgumentNullException("slot");
			// An empty slot targets its rack, so null is returned. Order-only modules also give
			// null, although HasModule reports true for them.
			if ("Module" != slot.Target.Type) return null;

			if (slot.Target is Module && slot.Target.IsOrderOnly() == false) return slot.Target as Module;

			return null;
		}

		/// <summary>
		/// Gets <see cref="OrderDeltas"/> that are connected to an <see cref="Identifiable"/>.
		/// </summary>
		/// <param name="identifiable">Is the <see cref="Identifiable"/>.</param>
		/// <returns>Returns <see cref="OrderDeltas"/>.</returns>
		public IEnumerable<OrderDelta> GetOrderDeltas(Identifiable identifiable)
		{
			return Search<IGraph, INode, IEdge>.BreathFirst.OutgoingNodes(this, identifiable, null).OfType<OrderDelta>();
		}

		/// <summary>
		/// Gets parents from a child node.
		/// </summary>
		/// <param name="child">Is the child node.</param>
		/// <returns>Returns a list of parents.</returns>
		/// <exception cref="ArgumentNullException">If child is null.</exception>
		public IEnumerable<T> GetParents<T>(Identifiable child)
		{
			if (child == null) throw new ArgumentNullException("child");

			return Search<IGraph, INode, IEdge>.BreathFirst.IncomingNodes(this, child, null).OfType<T>();
		}

		/// <summary>
		/// Gets the plant configurations.
		/// </summary>
		/// <returns>Returns the plant configurations as a collection.</returns>
		public IEnumerable<Device> GetPlantConfigurations()
		{
			var solution = this.GetSolution();
			if (null == solution) return Enumerable.Empty<Device>();

			return Search<IGraph, INode, IEdge>.BreathFirst.OutgoingNodes(this, solution, null)
				.OfType<Device>()
				.Where(d => DeviceTypes.PlantConfigurations.GetAll().Contains(d.DeviceTypeId));
		}

		/// <summary>
		/// Gets the predecessor slot.
		/// </summary>
		/// <param name="slot">Is the <see cref="Slot"/>.</param>
		/// <returns>Returns predecessor <see cref="Slot"/>.</returns>
		public Slot GetPredecessorSlot(Slot slot)
		{
			var rack = slot.Source as Rack;
			if (null == rack) throw new Exception("No Rack found");

			// For the slot at position 0 this looks for position -1 and normally returns null. A
			// slot whose source is not a Rack throws.
			return this.GetSlot(rack, slot.SlotPositionInRack - 1);
		}

		/// <summary>
		/// Gets the <see cref="Project"/>.
		/// </summary>
		/// <param name="identifiable">Is the identifiable element whose parent will be return.</param>
		/// <returns>The <see cref="Project"/> If not null.</returns>
		public Project GetProject(Identifiable identifiable)
		{
			return Search<IGraph, INode, IEdge>.BreathFirst.IncomingNodes(this, identifiable, null).OfType<Project>().FirstOrDefault();
		}

		/// <summary>
		/// Gets the <see cref="Project"/>.
		/// </summary>
		/// <param name="association">Is the association.</param>
		/// <returns>Returns the project or null.</returns>
		public Project GetProject(IdentifiableAssociation association)
		{
			return Search<IGraph, INode, IEdge>.BreathFirst.IncomingNodes(this, association.Source, null).OfType<Project>().FirstOrDefault();
		}

		/// <summary>
		/// Gets <see cref="Projects"/>s from the <see cref="Solution"/>.
		/// </summary>
		/// <returns>Returns <see cref="Projects"/>s.</returns>
		public IEnumerable<Project> GetProjects(Solution solution)
		{
			return base.GetNodesFromOutgoingEdges<Project>(solution);
		}

		/// <summary>
		/// Gets a <see cref="Rack"/> from a <see cref="Slot"/>.
		/// </summary>
		/// <param name="slot">Is the <see cref="Slot"/>.</param>
		/// <returns>Returns the <see cref="Rack"/> or null.</returns>
		public Rack GetRack(Slot slot)
		{
			return slot.Source as Rack;
		}

		/// <summary>
		/// Gets <see cref="Rack"/>s of a <see cref="Device"/>.
		/// </summary>
		/// <param name="device">Is the <see cref="Device"/>.</param>
		/// <returns>Returns <see cref="Rack"/>s.</returns>
		public IEnumerable<Rack> GetRacks(Device device)
		{
			return base.GetNodesFromOutgoingEdges<Rack>(device).Where(node => node.Type == "Rack" && !node.IsOrderOnly());
		}

		/// <summary>
		/// Gets the <see cref="Slot"/> of a <see cref="Article"/>.
		/// </summary>
		/// <param name="article">Is the <see cref="Article"/>.</param>
		/// <returns>Returns a <see cref="Slot"/> or null.</returns>
		public Slot GetSlot(Article article)
		{
			// An occupied slot is one whose target is not a Rack, because empty slots point back
			// at their rack.
			return Search<IGraph, INode, IEdge>.BreathFirst.IncomingEdges(this, article, null).FirstOrDefault(
				e => e is Slot && false == e.Target is Rack
			) as Slot;
		}

		/// <summary>
		/// Gets the <see cref="Slot"/> by position.
		/// </summary>
		/// <param name="rack">Is the <see cref="Rack"/>.</param>
		/// <param name="slotPosition">Is the position of the <see cref="Slot"/>.</param>
		/// <returns>Returns the <see cref="Slot"/> if found, otherwise null</returns>
		public Slot GetSlot(Rack rack, int slotPosition)
		{
			var nodeList = base.GetOutgoingEdges(rack).OfType<Slot>();

			// First slot with that position, or null. Positions are not unique by construction.
			var result = nodeList.FirstOrDefault(s => s.SlotPositionInRack == slotPosition);
			if (null == result) return null;

			return result;
		}

		/// <summary>
		/// Gets <see cref="Slot"/>s of a <see cref="Module"/>.
		/// </summary>
		/// <param name="article">Is the article.</param>
		/// <returns>Returns <see cref="Slot"/>s starting with slot position 0.</returns>
		public IEnumerable<Slot> GetSlots(Article article)
		{
			// Ordered by SlotPositionInRack ascending, not by order of insertion.
			return base.GetOutgoingEdges(article).OfType<Slot>().OrderBy(e => e.SlotPositionInRack);
		}

		public Solution GetSolution()
		{
			return this.Nodes.FirstOrDefault(n => n.Type == "Solution") as Solution;
		}

		/// <summary>
		/// Determines whether the <see cref="Slot"/> has a <see cref="Module"/>.
		/// </summary>
		/// <param name="slot">Is the <see cref="Slot"/>.</param>
		/// <returns>Returns true or false.</returns>
		/// <exception cref="ArgumentNullException">If slot is null.</exception>
		public bool HasModule(Slot slot)
		{
			if (slot == null) throw new ArgumentNullException("slot");

			// A slot is taken as holding a module only when its target is typed "Module".
			// Order-only modules count here.
			return "Module" == slot.Target.Type;
		}

		/// <summary>
		/// Plugs <see cref="Article"/>s to a <see cref="Device"/>.
		/// </summary>
		/// <param name="device">Is the <see cref="Device"/>.</param>
		/// <param name="article">Is any <see cref="Article"/>.</param>
		/// <exception cref="ArgumentNullException">If device or article is null.</exception>
		/// <exception cref="SolutionGraphException">If device does not exist or article element is null.</exception>
		public void Plug(Device device, params Article[] article)
		{
			if (null == device) throw new ArgumentNullException("device");
			if (null == article) throw new ArgumentNullException("article");
			// The device and every article must already be nodes. Unlike Add, this only creates
			// the association edges.
			if (false == this.ExistsNode(device)) throw new SolutionGraphException("device does not exist");

			foreach (var item in article)
			{
				// Elements before a null or unknown element have already been plugged when the
				// exception is thrown.
				if (null == item) throw new SolutionGraphException("elements of article must not be null");
				if (false == this.ExistsNode(item)) throw new SolutionGraphException("article does not exist");

				if (false == this.ExistsEdge(device, item))
					this.AddEdge(SolutionFactory.CreateIdentifiableAssociation(device, item));
			}

			// Raised once with the device after the loop, even for an empty array.
			if (null != this.Plugged) this.Plugged(device);
		}

		/// <summary>
		/// Plugs a <see cref="Rack"/> to a <see cref="Device"/>.
		/// </summary>
		/// <param name="device">Is the <see cref="Device"/>.</param> 
		/// <param name="rack">Is the <see cref="Rack"/>.</param>
		/// <param name="rackPositionInDevice">Is the rack's position in the <see cref="Device"/>.</param>
		/// <exception cref="ArgumentNullException">If device or rack is null.</exception>
		/// <exception cref="SolutionGraphException">If device not exists or rack not exists.</exception>
		public void Plug(Device device, Rack rack, int rackPositionInDevice)
		{
			// The public overloads always check that both nodes exist.
			this.Plug(device, rack, rackPositionInDevice, true);
		}

		/// <summary>
		/// Plugs <see cref="Article"/>s  to a <see cref="Module"/>.
		/// </summary>
		/// <param name="module">Is the module.</param>
		/// <param name="accessory">Is the accessory.</param>
		/// <exception cref="ArgumentNullException">If module or accessory is null.</exception>
		/// <exception cref="SolutionGraphException">If module or accessory not exists.</exception>
		public void Plug(Module module, params Accessory[] accessory)
		{
			if (null == module) throw new ArgumentNullException("module");
			if (null == accessory) throw new ArgumentNullException("accessory");
			if (false == this.ExistsNode(module)) throw new SolutionGraphException("module");

			foreach (var item in accessory)
			{
				if (null == item) throw new SolutionGraphException("elements of accessory must not be null");
				if (false == this.ExistsNode(item)) throw new SolutionGraphException("accessory does not exist");

				if (false == this.ExistsEdge(module, item))
					this.AddEdge(SolutionFactory.CreateIdentifiableAssociation(module, item));
			}

			if (null != this.Plugged) this.Plugged(module);
		}

		/// <summary>
		/// Plugs <see cref="Device"/>s to a <see cref="Project"/>.
		/// </summary>
		/// <param name="project">Is the <see cref="Project"/>.</param>
		/// <param name="device">Is the <see cref="Device"/>.</param>
		/// <exception cref="ArgumentNullException">If project or device is null.</exception>
		/// <exception cref="SolutionGraphException">If project not exists or device not exists.</exception>
		public void Plug(Project project, params Device[] device)
		{
			if (null == project) throw new ArgumentNullException("project");
			if (null == device) throw new ArgumentNullException("device");
			if (false == this.ExistsNode(project)) throw new SolutionGraphException("project does not exist");

			foreach (var item in device)
			{
				if (null == item) throw new SolutionGraphException("elements of device must not be null");
				if (false == this.ExistsNode(item)) throw new SolutionGraphException("device does not exist");

				if (false == this.ExistsEdge(project, item))
					this.AddEdge(SolutionFactory.CreateIdentifiableAssociation(project, item));
			}

			if (null != this.Plugged) this.Plugged(project);
		}

		/// <summary>
		/// Plugs a <see cref="Slot"/> and <see cref="Rack"/>.
		/// </summary>
		/// <param name="rack">Is the <see cref="Rack"/>.</param>
		/// <param name="slot">Is the <see cref="Slot"/>.</param>
		/// <param name="slotPositionInRack">Is the <see cref="Slot"/>'s position in the <see cref="Rack"/>.</param>
		/// <exception cref="ArgumentNullException">If rack or slot is null.</exception>
		/// <exception cref="SolutionGraphException">If rack not exists or slot not exists.</exception>
		public void Plug(Rack rack, Slot slot, int slotPositionInRack)
		{
			this.Plug(rack, slot, slotPositionInRack, true);
		}

		/// <summary>
		/// Plugs an <see cref="Article"/> to a <see cref="Slot"/>.
		/// </summary>
		/// <param name="slot">Is the <see cref="Slot"/>.</param>
		/// <param name="article">Is the <see cref="Article"/>.</param>
		/// <exception cref="ArgumentNullException">If slot or article is null.</exception>
		/// <exception cref="SolutionGraphException">If slot not exists or article not exists.</exception>
		public void Plug(Slot slot, Article article)
		{
			this.Plug(slot, true, article);
		}

		/// <summary>
		/// Removes a node.
		/// </summary>
		/// <param name="node">Is the node.</param>
		/// <exception cref="ArgumentNullException">If node is null.</exception>
		public void Remove(INode node)
		{
			// Removes the node with everything below it.
			this.Remove(node, true);
		}

		/// <summary>
		/// Removes an <see cref="IdentifiableAssociation"/>.
		/// </summary>
		/// <param name="association">Is the association.</param>
		public void Remove(IdentifiableAssociation association)
		{
			// Only the edge is removed. Both nodes stay.
			this.RemoveEdges(new IdentifiableAssociation[] { association });
		}

		/// <summary>
		/// Removes a collection of identifiables.
		/// </summary>
		/// <param name="identifiables">Are the identfiables.</param>
		public void Remove(IEnumerable<Identifiable> identifiables)
		{
			// A snapshot is taken because each removal changes the graph. Items already removed
			// with an earlier item are skipped silently.
			foreach (var item in identifiables.ToList())
			{
				this.Remove(item, false);
			}
		}

		/// <summary>
		/// Removes all <see cref="Device"/>s from a <see cref="Project"/>.
		/// </summary>
		/// <param name="project">Is the <see cref="Project"/>.</param>
		/// <exception cref="ArgumentNullException">If project is null.</exception>
		public void RemoveAllDevices(Project project)
		{
			if (null == project) throw new ArgumentNullException("project");

			// ToList is needed because RemoveNode changes the project's edges while they are
			// listed.
			foreach (var association in base.GetOutgoingEdges(project).ToList())
			{
				// Every direct target is removed through RemoveNode, not through the cascading
				// Remove, whatever its type.
				this.RemoveNode(association.Target);
			}
		}

		/// <summary>
		/// Removes all <see cref="Project"/>s from a <see cref="Solution"/>.
		/// </summary>
		/// <param name="solution">Is the <see cref="Solution"/>.</param>
		/// <exception cref="ArgumentNullException">If project is null.</exception>
		public void RemoveAllProjects(Solution solution)
		{
			if (null == solution) throw new ArgumentNullException("solution");

			foreach (var association in base.GetOutgoingEdges(solution))
			{
				// Every direct target of the solution is removed, which also includes OrderDelta
				// nodes plugged to it.
				this.RemoveNode(association.Target);
			}
		}

		/// <summary>
		/// Unplugs articles from their slots
		/// </summary>
		/// <param name="identifiables">Elements to unplug from slots</param>
		public void UnPlug(params Identifiable[] identifiables)
		{
			if (identifiables == null) throw new ArgumentNullException("identifiables");
			foreach (var identifiable in identifiables)
			{
				// Elements before a null or unknown element have already been unplugged when the
				// exception is thrown.
				if (identifiable == null) throw new SolutionGraphException("element of identifiables was null");
				if (!ExistsNode(identifiable)) throw new SolutionGraphException($"{identifiable.Type} does not exist");

				// Slot edges are taken out of the list, so only the other incoming edges are
				// deleted. The slots themselves stay and are emptied by pointing back at their
				// rack. The node and its outgoing edges are kept.
				var incoming = GetIncomingEdges(identifiable).ToList();
				var s = incoming.Where(e => e is Slot).ToList();
				incoming.Remove(s);
				RemoveEdges(incoming);
				foreach (Slot item in s)
				{
					item.Target = item.Source;
				}
			}
		}

		/// <summary>
		/// Clones and merges the graph <paramref name="obj"/> into the current.
		/// </summary>
		public void Update(object obj)
		{
			var other = obj as IGraph;
			if (other == null)
				throw new ArgumentException("obj is not of type IGraph");
			// This graph is the target and obj is only read. Anything that is not an IGraph,
			// including null, is rejected.
			new SolutionGraphFactory().OverrideGraph(other, this);
		}

		#endregion

		#endregion

		#region methods

		/// <summary>
		/// Adds a <see cref="Accessory"/> to a <see cref="Module"/>.
		/// </summary>
		/// <param name="module">Is the module.</param> 
		/// <param name="accessory">Is the accessory.</param>
		protected void Add(Module module, Accessory accessory)
		{
			if (null == module) throw new ArgumentNullException("module");
			if (null == accessory) throw new ArgumentNullException("accessory");
			if (false == this.ExistsNode(module)) throw new SolutionGraphException("module node does not exist");

			this.AddNode(accessory);

			this.Plug(module, accessory);
		}

		/// <summary>
		/// Adds a <see cref="Article"/> to a <see cref="Device"/>.
		/// </summary>
		/// <param name="device">Is the <see cref="Device"/>.</param>
		/// <param name="article">Are the <see cref="Article"/>s.</param>
		protected void Add(Device device, params Article[] article)
		{
			if (null == device) throw new ArgumentNullException("device");
			if (null == article) throw new ArgumentNullException("article");
			if (false == this.ExistsNode(device)) throw new SolutionGraphException("device does not exist");

			foreach (var item in article)
			{
				// AddNode has to come before Plug, which throws for articles that are not yet
				// nodes.
				this.AddNode(item);
				this.Plug(device, item);
			}
		}

		/// <summary>
		/// Adds a <see cref="OrderDelta"/> to a <see cref="Device"/>.
		/// </summary>
		/// <param name="device">Is the <see cref="Device"/>.</param>
		/// <param name="orderDelta">Are the <see cref="OrderDelta"/>s.</param>
		protected void Add(Device device, params OrderDelta[] orderDelta)
		{
			if (null == device) throw new ArgumentNullException("device");
			if (null == orderDelta) throw new ArgumentNullException("orderDelta");
			if (false == this.ExistsNode(device)) throw new SolutionGraphException("device does not exist");

			foreach (var item in orderDelta)
			{
				this.AddNode(item);
				this.Plug(device, item);
			}
		}

		/// <summary>
		/// Adds a collection of <see cref="Device"/>s to a <see cref="Project"/>.
		/// </summary>
		/// <param name="project">Is the <see cref="Project"/>.</param>
		/// <param name="device">Is the <see cref="Device"/>.</param>
		protected void Add(Project project, params Device[] device)
		{
			if (null == project) throw new ArgumentNullException("project");
			if (null == device) throw new ArgumentNullException("device");
			if (false == this.ExistsNode(project)) throw new SolutionGraphException("project does not exist");

			foreach (var item in device)
			{
				this.AddNode(item);
				// Plug raises Plugged with the project once per device.
				this.Plug(project, item);
			}
		}

		/// <summary>
		/// Adds a <see cref="Module"/> to a <see cref="Slot"/>.
		/// </summary>
		/// <param name="slot">Is the <see cref="Slot"/>.</param>
		/// <param name="module">Is the <see cref="Module"/>.</param>
		protected void Add(Slot slot, Module module)
		{
			if (null == slot) throw new ArgumentNullException("slot");
			if (null == module) throw new ArgumentNullException("module");
			if (false == this.ExistsEdge(slot)) throw new SolutionGraphException("slot does not exist");

			this.AddNode(module);
			this.Plug(slot, false, module);
		}

		/// <summary>
		/// Adds a <see cref="Rack"/> to a <see cref="Device"/>.<para/>
		/// The rack position is considered for the device automatically.
		/// </summary>
		/// <param name="device">Is the <see cref="Device"/>.</param> 
		/// <param name="rack">Is the <see cref="Rack"/>.</param>
		protected void Add(Device device, params Rack[] rack)
		{
			if (null == device) throw new ArgumentNullException("device");
			if (null == rack) throw new ArgumentNullException("rack");

			// Rack positions follow on from the number of racks already plugged. For example, 2
			// existing racks plus 2 new ones gives positions 2 and 3.
			int rackPositionInDevice = this.GetNodesFromOutgoingEdges<Rack>(device).Count();
			foreach (var item in rack)
			{
				this.Add(device, item, rackPositionInDevice);
				rackPositionInDevice++;
			}
		}

		/// <summary>
		/// Adds a <see cref="Rack"/> to a <see cref="Device"/>.
		/// </summary>
		/// <param name="device">Is the <see cref="Device"/>.</param> 
		/// <param name="rack">Is the <see cref="Rack"/>.</param>
		/// <param name="rackPositionInDevice">Is the <see cref="Rack"/>'s position in the <see cref="Device"/>.</param>
		protected void Add(Device device, Rack rack, int rackPositionInDevice)
		{
			if (null == device) throw new ArgumentNullException("device");
			if (null == rack) throw new ArgumentNullException("rack");
			if (false == this.ExistsNode(device)) throw new SolutionGraphException("device does not exist");

			this.AddNode(rack);
			// Existence checks are skipped because the device was checked above and the rack was
			// just added.
			this.Plug(device, rack, rackPositionInDevice, false);
		}

		/// <summary>
		/// Adds a collection of <see cref="Slot"/>s to a <see cref="Rack"/>.
		/// </summary>
		/// <param name="rack">Is the <see cref="Rack"/>.</param>
		/// <param name="slots">Are the <see cref="Slot"/>s.</param>
		protected void Add(Rack rack, IEnumerable<Slot> slots)
		{
			if (null == rack) throw new ArgumentNullException("rack");
			if (null == slots) throw new ArgumentNullException("slots");
			if (false == this.ExistsNode(rack)) throw new SolutionGraphException("rack does not exist");

			// Prüfen, ob die Slots der Rackposition vergeben werden.
			int slotPositionInRack = 0;
			// The next position is the count of existing slots. For example, with slots at 0, 1, 2
			// and 3, new slots get 4, 5 and so on. This matches the next free position only while
			// the existing positions run 0..n-1.
			var nodes = this.GetOutgoingEdges(rack).Where(n => n.Type == "Slot");
			if (nodes != null) slotPositionInRack = nodes.Count();

			foreach (var item in slots)
			{
				this.Add(rack, item, slotPositionInRack);
				slotPositionInRack++;
			}
		}

		/// <summary>
		/// Adds a <see cref="Slot"/> to a <see cref="Rack"/>.<para/>
		/// The slot position is considered for the rack automatically.
		/// </summary>
		/// <param name="rack">Is the <see cref="Rack"/>.</param>
		/// <param name="slot">Is the <see cref="Slot"/>.</param>
		protected void Add(Rack rack, params Slot[] slot)
		{
			if (null == rack) throw new ArgumentNullException("rack");
			if (null == slot) throw new ArgumentNullException("slot");
			if (false == this.ExistsNode(rack)) throw new SolutionGraphException("rack does not exist");

			// Prüfen, ob die Slots der Rackposition vergeben werden.
			int slotPositionInRack = 0;
			// Same numbering as the IEnumerable overload: a rack holding 2 slots gives the new
			// slots 2, 3 and so on.
			var nodes = this.GetOutgoingEdges(rack).Where(n => n.Type == "Slot");
			if (nodes != null) slotPositionInRack = nodes.Count();

			foreach (var item in slot)
			{
				this.Add(rack, item, slotPositionInRack);
				slotPositionInRack++;
			}
		}

		/// <summary>
		/// Adds a <see cref="Slot"/> to a <see cref="Rack"/>.
		/// </summary>
		/// <param name="rack">Is the <see cref="Rack"/>.</param>
		/// <param name="slot">Is the <see cref="Slot"/>.</param>
		/// <param name="slotPositionInRack">Is the <see cref="Slot"/>'s position in the <see cref="Rack"/>.</param>
		protected void Add(Rack rack, Slot slot, int slotPositionInRack)
		{
			if (null == rack) throw new ArgumentNullException("rack");
			if (null == slot) throw new ArgumentNullException("slot");

			// The slot edge is registered first and only then given the rack as its source and
			// target. Existence checks are skipped because the edge was just added. This overload
			// does not check that the rack exists.
			this.AddEdge(slot);
			this.Plug(rack, slot, slotPositionInRack, false);
		}

		/// <summary>
		/// Adds a <see cref="OrderDelta"/> to a <see cref="Solution"/>.
		/// </summary>
		/// <param name="solution">Is the <see cref="Solution"/>.</param>
		/// <param name="orderDelta">Are the <see cref="OrderDelta"/>s.</param>
		/// <exception cref="ArgumentNullException">If solution or orderDelta is null.</exception>
		/// <exception cref="SolutionGraphException">If solution does not exist.</exception>
		protected void Add(Solution solution, params OrderDelta[] orderDelta)
		{
			if (null == solution) throw new ArgumentNullException("solution");
			if (null == orderDelta) throw new ArgumentNullException("orderDelta");
			if (false == this.ExistsNode(solution)) throw new SolutionGraphException("solution does not exist");

			foreach (var item in orderDelta)
			{
				this.AddNode(item);
				this.Plug(solution, item);
			}
		}

		protected void OnPlugged(Node node)
		{

		}

		/// <summary>
		/// Plugs <see cref="OrderDelta"/>s to a <see cref="Device"/>.
		/// </summary>
		/// <param name="device">Is the <see cref="Device"/>.</param>
		/// <param name="orderDelta">Are the <see cref="OrderDelta"/>s.</param>
		/// <exception cref="ArgumentNullException">If device or orderDelta is null.</exception>
		/// <exception cref="SolutionGraphException">If device does not exist or orderDelta element is null.</exception>
		protected void Plug(Device device, params OrderDelta[] orderDelta)
		{
			if (null == device) throw new ArgumentNullException("device");
			if (null == orderDelta) throw new ArgumentNullException("orderDelta");
			if (false == this.ExistsNode(device)) throw new SolutionGraphException("device does not exist");

			foreach (var item in orderDelta)
			{
				if (null == item) throw new SolutionGraphException("elements of OrderDelta must not be null");
				if (false == this.ExistsNode(item)) throw new SolutionGraphException("order article does not exist");

				if (false == this.ExistsEdge(device, item))
					this.AddEdge(SolutionFactory.CreateIdentifiableAssociation(device, item));
			}

			if (null != this.Plugged) this.Plugged(device);
		}

		/// <summary>
		/// Plugs a <see cref="Rack"/> to a <see cref="Device"/>.
		/// </summary>
		/// <param name="device">Is the <see cref="Device"/>.</param>
		/// <param name="rack">Is the <see cref="Rack"/>.</param>
		/// <param name="rackPositionInDevice">Is the <see cref="Rack"/>'s position in the <see cref="Device"/>.</param>
		/// <param name="checkNodeExistence">States whether it should be checked for device and rack existence or not.</param>
		protected void Plug(Device device, Rack rack, int rackPositionInDevice, bool checkNodeExistence)
		{
			if (null == device) throw new ArgumentNullException("device");
			if (null == rack) throw new ArgumentNullException("rack");

			if (true == checkNodeExistence)
			{
				if (false == this.ExistsNode(device)) throw new SolutionGraphException("device does not exist");
				if (false == this.ExistsNode(rack)) throw new SolutionGraphException("rack does not exist");
			}

			// The position is stored only when the edge is created. Plugging an already linked
			// rack again with another position keeps the old value.
			if (false == this.ExistsEdge(device, rack))
			{
				var edge = SolutionFactory.CreateIdentifiableAssociation(device, rack);
				// Stored as an invariant-culture string, for example 12 becomes "12", so the text
				// does not depend on the current culture.
				edge.AddProperty("RackPositionInDevice", rackPositionInDevice.ToString(CultureInfo.InvariantCulture));
				this.AddEdge(edge);
			}

			// Raised even when the edge already existed.
			Plugged?.Invoke((Node)device);
		}

		/// <summary>
		/// Plugs a <see cref="Slot"/> to a <see cref="Rack"/>.
		/// </summary>
		/// <param name="rack">Is the <see cref="Rack"/>.</param>
		/// <param name="slot">Is the <see cref="Slot"/>.</param>
		/// <param name="slotPositionInRack">Is the <see cref="Slot"/>'s position in the <see cref="Rack"/>.</param>
		/// <param name="checkNodeExistence">States whether it should be checked for rack and slot existence or not.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "checkNodeExistence")]
		public void Plug(Rack rack, Slot slot, int slotPositionInRack, bool checkNodeExistence)
		{
			if (null == rack) throw new ArgumentNullException("rack");
			if (null == slot) throw new ArgumentNullException("slot");

			if (checkNodeExistence)
			{
				if (false == this.ExistsNode(rack)) throw new SolutionGraphException("rack does not exist");
				if (false == this.ExistsEdge(slot)) throw new SolutionGraphException("slot doesn not exist");
			}

			// Source and Target both set to the rack is the empty-slot state. HasModule, GetModule
			// and GetSlot(Article) rely on this. Re-plugging an occupied slot therefore drops its
			// module from the slot, although the module node stays in the graph.
			slot.Source = rack;
			slot.Target = rack;
			// This overwrites the position and does not check whether another slot of the rack
			// already uses it. No Plugged event is raised for slots.
			slot.SlotPositionInRack = slotPositionInRack;
		}

		/// <summary>
		/// Plugs a <see cref="Slot"/> and <see cref="Article"/>.
		/// </summary>
		/// <param name="slot">Is the <see cref="Slot"/>.</param>
		/// <param name="checkNodeExistence">States whether it should be checked for slot and article existence or not.</param>
		/// <param name="article">Is the <see cref="Article"/>.</param>
		/// <exception cref="ArgumentNullException">If slot or article is null.</exception>
		/// <exception cref="SolutionGraphException">If slot or article not exists.</exception>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		protected void Plug(Slot slot, bool checkNodeExistence, Article article)
		{
			if (null == slot) throw new ArgumentNullException("slot");
			if (null == article) throw new ArgumentNullException("article");

			if (true == checkNodeExistence)
			{
				if (false == this.ExistsEdge(slot)) throw new SolutionGraphException("slot does not exist");
				if (false == this.ExistsNode(article)) throw new SolutionGraphException("article does not exist");
			}
			// Replaces whatever the slot held before. The previous article stays in the graph but
			// is no longer reached through this slot. No Plugged event is raised.
			slot.Target = article;
		}

		/// <summary>
		/// Plugs <see cref="OrderDelta"/>s to a <see cref="Solution"/>.
		/// </summary>
		/// <param name="solution">Is the <see cref="Solution"/>.</param>
		/// <param name="orderDelta">Are the <see cref="OrderDelta"/>s.</param>
		/// <exception cref="ArgumentNullException">If solution or orderDelta is null.</exception>
		/// <exception cref="SolutionGraphException">If solution does not exist or orderDelta element is null.</exception>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		protected void Plug(Solution solution, params OrderDelta[] orderDelta)
		{
			if (null == solution) throw new ArgumentNullException("solution");
			if (null == orderDelta) throw new ArgumentNullException("orderDelta");
			if (false == this.ExistsNode(solution)) throw new SolutionGraphException("device does not exist");

			foreach (var item in orderDelta)
			{
				if (null == item) throw new SolutionGraphException("elements of OrderDelta must not be null");
				if (false == this.ExistsNode(item)) throw new SolutionGraphException("order article does not exist");

				if (false == this.ExistsEdge(solution, item))
					this.AddEdge(SolutionFactory.CreateIdentifiableAssociation(solution, item));
			}

			if (null != this.Plugged) this.Plugged(solution);
		}

		private void Remove(INode node, bool assertNodeExists)
		{
			if (node == null) throw new ArgumentNullException("node");
			// A node that is not in the graph is ignored without an exception.
			if (!ExistsNode(node)) return;

			// Removes the node and everything reachable from it. The descendants are collected
			// once, before anything is deleted, so edges removed during the loop do not change
			// which nodes get visited.
			var outgoingNodes = Search<IGraph, INode, IEdge>.BreathFirst.OutgoingNodes(this, node, null);
			var queue = new Stack<INode>();
			queue.Push(node);
			// The node is pushed first and its breadth-first descendants on top of it. Popping
			// therefore works from the last-found (deepest) nodes back towards the start node,
			// which is removed last.
			queue.Push(outgoingNodes);

			var stackIncomingEdges = new Stack<IEdge>();
			var networks = new List<INode>();

			while (queue.Count > 0)
			{
				var tempNode = queue.Pop();

				// A Network met as a descendant is only recorded here. Whether it is removed is
				// decided after the loop, once all other nodes are gone.
				if (tempNode is Network.Network && tempNode != node)
				{
					// The network is located separately, we derive it up further down
					networks.Add(tempNode);
					continue;
				}
				
				var incomingEdges = GetIncomingEdges(tempNode);
				stackIncomingEdges.Push(incomingEdges);
				while (stackIncomingEdges.Count > 0)
				{
					var tempEdge = stackIncomingEdges.Pop();
					// An incoming Slot edge is kept and emptied rather than deleted: its Target is
					// pointed back at its Source rack, which is how an empty slot is represented
					// (see Plug(Rack, Slot, int, bool)).
					if (tempEdge is Slot)
					{
						//modul wird aus slot ausgesteckt. node ist modul, nun kommt edge weil slot io ist an source zurück
						tempEdge.Target = tempEdge.Source;
						continue;
					}
					// Port edges into an IConnector and PhysicalConnection edges into an
					// ITransmissionMedium are emptied the same way and survive the removal. Every
					// other incoming edge is deleted below.
					if (tempEdge is Port && tempNode is IConnector) // Ports owns Network?
					{
						tempEdge.Target = tempEdge.Source;
						continue;
					}
					if (tempEdge is PhysicalConnection && tempNode is ITransmissionMedium) // Remove PhysicalConnection, but not LogicalConnection
					{
						tempEdge.Target = tempEdge.Source;
						continue;
					}
					RemoveEdges(new[] { tempEdge });
				}

				// All outgoing edges of the removed node are deleted, including the Slot edges of
				// a rack being removed.
				var outgoingEdges = GetOutgoingEdges(tempNode);
				stackIncomingEdges.Push(outgoingEdges);
				while (stackIncomingEdges.Count > 0)
				{
					var tempEdge = stackIncomingEdges.Pop();
					RemoveEdges(new[] { tempEdge });
				}

				var compositeEdges = GetIncomingEdges(tempNode, AggregationType.Shared);
				compositeEdges = compositeEdges.Union(GetOutgoingEdges(tempNode, AggregationType.Shared));
				stackIncomingEdges.Push(compositeEdges);
				while (stackIncomingEdges.Count > 0)
				{
					var tempEdge = stackIncomingEdges.Pop();
					RemoveEdges(new[] { tempEdge });
				}
				// The node is removed only after all its incoming, outgoing and shared-aggregation
				// edges have been handled.
				UncheckedRemoveNode(tempNode);
			}
			foreach (var networkNode in networks) // Now remove networks
			{
				// A deferred network is removed only when every remaining incoming edge of
				// aggregation None comes from the Solution. If it has no such edges, All returns
				// true and it is removed as well.
				if (GetIncomingEdges(networkNode, AggregationType.None).All(edge => edge.Source is Solution)) // Vernetzungen auf noderemove rechts werden auch noch mal durchgelaufen
				{
					Remove(networkNode);
				}
			}
		}

		/// <summary>
		/// Sets property IsOrder of an article.
		/// </summary>
		/// <param name="article">Is the <see cref="Article"/>.</param>
		/// <exception cref="SolutionGraphException">If parameter device is null.</exception>
		private void SetIsOrderFromParentDevice(Article article)
		{
			// The device is searched for through incoming edges, so the article must already be
			// linked below a device, either directly or via module or slot, before this call.
			// Callers therefore call it after Add.
			var device = this.GetDevice(article);

			// When it throws, the article has already been added by the caller and stays in the
			// graph.
			if (null == device) throw new SolutionGraphException("device is null");

			// Copies the device's flag at this moment only. Later changes to device.IsOrder are
			// not passed on.
			article.IsOrder = device.IsOrder;
		}

		#endregion
	}
}
