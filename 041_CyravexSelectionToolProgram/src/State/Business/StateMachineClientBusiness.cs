/*
 * Tracks what the user has selected in a solution (projects, devices, racks, slots, modules or
 * accessories) as a business-level state machine backed by a solution graph. The constructor
 * registers one instance of each state, wires transitions keyed by message type, subscribes a
 * logger to state changes and then starts processing. The Select methods and ClearSelection send
 * messages through Process, and the registered transitions choose the next state. The GetSelected
 * methods read the current state and resolve related objects through the graph. DeserializeState
 * restores a JSON-serialized state and rebinds its objects to the live graph instances, so
 * selection works on the current tree.
 */
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Collections.Specialized;
using Cyravex.Graph;
using Cyravex.Logging;
using Cyravex.State;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cyravex.SelectionTool.Program.State.Business
{
    /// <summary>
    /// Keeps one registered instance per state type, and the transitions are built from those
    /// instances, so each state class must appear in SetStates exactly once.
    /// </summary>
    public class StateMachineClientBusiness:StateMachineClient, IStateMachineClientBusiness
    {
        /// <summary>
        /// Used to find parents, incoming slots and live instances by Id, both for the GetSelected
        /// queries and for relinking deserialized states.
        /// </summary>
        private readonly ISolutionGraph _solutionGraph;

        public StateMachineClientBusiness(ISolutionGraph solutionGraph)
        {
            _solutionGraph = solutionGraph;

            // States must be registered before transitions, because SetTransitions looks every
            // state up through GetStateInternal, which throws for a type that is not registered
            // yet.
            this.SetStates();
            this.SetTransitions();

            // The predicate accepts every state, so every change is logged. Subscribing before
            // Process means any state change that first call causes also reaches OnStateChanged.
            this.Subscribe<IState>(this.OnStateChanged, s => true);
            this.Process();
        }

        /// <summary>
        /// Adds a SolutionClosedMessage transition from every registered state except
        /// SolutionCreatedState and SolutionClosedState, and skips pairs that already have a
        /// transition. With the ten states from SetStates and no earlier close transitions, eight
        /// transitions are added.
        /// </summary>
        private void CreateTransitionsToFinalState()
        {
            IState finalState = this.GetStateInternal<SolutionClosedState>();
            foreach (IState state in this.StateMachine.States)
            {
                if (state is SolutionCreatedState || state is SolutionClosedState)
                    continue;
                if (this.ExistsTransition(state, finalState))
                    continue;
                StateMachine.AddTransition(new Transition<SolutionClosedMessage>(state, finalState));
            }
        }

        /// <summary>
        /// Turns a missing state into a StateAppComponentException naming the type, so wiring
        /// errors surface during construction instead of as a null source or target later.
        /// </summary>
        private IState GetStateInternal<TState>() where TState : IState
        {
            TState result = this.GetState<TState>();
            if (Equals(default(TState), result))
            {
                Type type = typeof (TState);
                throw new StateAppComponentException("invalid state " + type.Name);
            }
            return result;
        }

        /// <summary>
        /// Builds the log line from the state's type name. For a SelectionState it also appends
        /// type, name and Id for each selected object that is a GraphElement; other selected
        /// objects are skipped. A null state logs an empty name through the null-conditional
        /// access.
        /// </summary>
        private void OnStateChanged(IState state)
        {
            StringBuilder builder = new StringBuilder();
            if(state is SelectionState selectionState )
            {
                builder.Append($": ");
                foreach (var graphElement in selectionState.SelectedObjects.OfType<GraphElement>())
                {
                    builder.Append($"{{Type: '{graphElement.Type}'; Name: '{graphElement.Name}'; Id: '{graphElement.Id}'}}; ");
                    
                }
            }
            
            GLog.Info(this, $"StateChanged (Business) to {state?.GetType().Name}{builder}");
        }

        /// <summary>
        /// Unlike SetTransitions, this adds a NullTransition, which carries no message type
        /// parameter.
        /// </summary>
        private void SetNullTransition(IState sourceState, IState targetState)
        {
            NullTransition transition = new NullTransition(sourceState, targetState);
            StateMachine.AddTransition(transition);
        }

        /// <summary>
        /// The new() constraint lets each state be created fresh here; exactly one instance per
        /// type is added to the machine.
        /// </summary>
        private void SetState<TState>() where TState : IState, new()
        {
            TState state = new TState();
            StateMachine.AddState(state);
        }

        /// <summary>
        /// Every state used in SetTransitions must be listed here, or GetStateInternal throws
        /// during construction.
        /// </summary>
        private void SetStates()
        {
            SetState<AccessorySelectedState>();
            SetState<ApplicationLoadedState>();
            SetState<DevicesSelectedState>();
            SetState<ModuleSelectedState>();
            SetState<ProjectsSelectedState>();
            SetState<RackSelectedState>();
            SetState<SolutionClosedState>();
            SetState<SolutionCreatedState>();
            SetState<SlotsSelectedState>();
            SetState<BusinessWaitingForInputState>();
        }

        /// <summary>
        /// Each SetTransitions call takes the target first and then the source states, and that
        /// message type moves any listed source to the target. For example, a
        /// DevicesSelectedMessage while in RackSelectedState leads to DevicesSelectedState. Each
        /// selection state also lists itself as a source, so a new selection of the same kind stays
        /// in that state. Among the explicit transitions here, ApplicationLoadedState is only left
        /// by a ProjectsSelectedMessage.
        /// </summary>
        private void SetTransitions()
        {
            // After a close, the next (new or opened) solution starts the machine again.
            SetTransitions<SolutionCreatedMessage>(GetStateInternal<SolutionCreatedState>(), GetStateInternal<SolutionClosedState>());
            // SolutionCreatedState is the only source of this NullTransition, and
            // CreateTransitionsToFinalState excludes it from the close transitions.
            SetNullTransition(GetStateInternal<SolutionCreatedState>(), GetStateInternal<BusinessWaitingForInputState>());

            SetTransitions<AccessorySelectedMessage>(GetStateInternal<AccessorySelectedState>(),
                GetStateInternal<AccessorySelectedState>(),
                GetStateInternal<BusinessWaitingForInputState>(),
                GetStateInternal<ModuleSelectedState>(),
                GetStateInternal<ProjectsSelectedState>(),
                GetStateInternal<DevicesSelectedState>(),
                GetStateInternal<RackSelectedState>(),
                GetStateInternal<SlotsSelectedState>());

            SetTransitions<DevicesSelectedMessage>(GetStateInternal<DevicesSelectedState>(),
                GetStateInternal<DevicesSelectedState>(),
                GetStateInternal<ProjectsSelectedState>(),
                GetStateInternal<RackSelectedState>(),
                GetStateInternal<SlotsSelectedState>(),
                GetStateInternal<BusinessWaitingForInputState>(),
                GetStateInternal<ModuleSelectedState>(),
                GetStateInternal<AccessorySelectedState>());

            SetTransitions<ModuleSelectedMessage>(GetStateInternal<ModuleSelectedState>(),
                GetStateInternal<AccessorySelectedState>(),
                GetStateInternal<ModuleSelectedState>(),
                GetStateInternal<ProjectsSelectedState>(),
                GetStateInternal<DevicesSelectedState>(),
                GetStateInternal<RackSelectedState>(),
                GetStateInternal<SlotsSelectedState>(),
                GetStateInternal<BusinessWaitingForInputState>());

            SetTransitions<ProjectsSelectedMessage>(GetStateInternal<ProjectsSelectedState>(),
                GetStateInternal<AccessorySelectedState>(),
                GetStateInternal<ApplicationLoadedState>(),
                GetStateInternal<BusinessWaitingForInputState>(),
                GetStateInternal<DevicesSelectedState>(),
                GetStateInternal<ModuleSelectedState>(),
                GetStateInternal<ProjectsSelectedState>(),
                GetStateInternal<RackSelectedState>(),
                GetStateInternal<SlotsSelectedState>());

            SetTransitions<RackSelectedMessage>(GetStateInternal<RackSelectedState>(),
                GetStateInternal<RackSelectedState>(),
                GetStateInternal<ProjectsSelectedState>(),
                GetStateInternal<DevicesSelectedState>(),
                GetStateInternal<SlotsSelectedState>(),
                GetStateInternal<BusinessWaitingForInputState>(),
                GetStateInternal<ModuleSelectedState>(),
                GetStateInternal<AccessorySelectedState>());

            SetTransitions<SlotsSelectedMessage>(GetStateInternal<SlotsSelectedState>(),
                GetStateInternal<AccessorySelectedState>(),
                GetStateInternal<DevicesSelectedState>(),
                GetStateInternal<ModuleSelectedState>(),
                GetStateInternal<ProjectsSelectedState>(),
                GetStateInternal<RackSelectedState>(),
                GetStateInternal<BusinessWaitingForInputState>(),
                GetStateInternal<SlotsSelectedState>());

            // This is the message ClearSelection sends. It returns from any selection state to
            // BusinessWaitingForInputState, but not from ApplicationLoadedState or
            // SolutionCreatedState.
            SetTransitions<BusinessWaitingForInputMessage>(GetStateInternal<BusinessWaitingForInputState>(),
                GetStateInternal<BusinessWaitingForInputState>(),
                GetStateInternal<AccessorySelectedState>(),
                GetStateInternal<DevicesSelectedState>(),
                GetStateInternal<ProjectsSelectedState>(),
                GetStateInternal<SlotsSelectedState>(),
                GetStateInternal<RackSelectedState>(),
                GetStateInternal<ModuleSelectedState>());

            // Runs last because it walks all registered states and checks the transitions already
            // added to avoid duplicates.
            CreateTransitionsToFinalState();
        }

        /// <summary>
        /// TTrigger is the message type that fires the transition. Each entry in sourceStates adds
        /// its own transition to targetState, and an empty list adds none.
        /// </summary>
        private void SetTransitions<TTrigger>(IState targetState, params IState[] sourceStates)
        {
            foreach (IState sourceState in sourceStates)
            {
                Transition<TTrigger> transition = new Transition<TTrigger>(sourceState, targetState);
                StateMachine.AddTransition(transition);
            }
        }
        /// <summary>
        /// Returns null unless the current state is a SelectionState. A device selection is looked
        /// up again by its Device's Id, so the graph's instance is returned. Slot, module and rack
        /// selections return their parent Device in the graph, and any other selection returns
        /// null.
        /// </summary>
        public Device? GetSelectedDevice()
        {
            if (!(this.GetCurrentState() is SelectionState selection)) return null;

            if(selection is DevicesSelectedState devicesSelectedState)
                return _solutionGraph.GetIdentifiable<Device>(devicesSelectedState.Device.Id);

            if (selection is SlotsSelectedState slotsSelectedState)
                return _solutionGraph.GetParent<Device>(slotsSelectedState.Slot);
            
            if (selection is ModuleSelectedState moduleSelectedState)
                return _solutionGraph.GetParent<Device>(moduleSelectedState.Module);

            if (selection is RackSelectedState rackSelectedState)
                return _solutionGraph.GetParent<Device>(rackSelectedState.Rack);

            return null;
            
        }

        /// <summary>
        /// Project selections return their Project directly, without a graph lookup. Device, slot,
        /// module and rack selections return their parent Project in the graph. Any other
        /// SelectionState logs a warning that includes the state and returns null.
        /// </summary>
        public Project? GetSelectedProject()
        {
            if (!(this.GetCurrentState() is SelectionState selection)) return null;

            if(selection is ProjectsSelectedState projectsSelectedState)
                return projectsSelectedState.Project;
            if (selection is DevicesSelectedState devicesSelectedState)
                return _solutionGraph.GetParent<Project>(devicesSelectedState.Device);

            if (selection is SlotsSelectedState slotsSelectedState)
                return _solutionGraph.GetParent<Project>(slotsSelectedState.Slot);
            
            if (selection is ModuleSelectedState moduleSelectedState)
                return _solutionGraph.GetParent<Project>(moduleSelectedState.Module);

            if (selection is RackSelectedState rackSelectedState)
                return _solutionGraph.GetParent<Project>(rackSelectedState.Rack);

            GLog.Warning(this, new Exception($"Unknown state value\nstate: {selection}"));
            return null;
           
        }

        /// <summary>
        /// Slot selections return their Slot directly, while module and accessory selections
        /// resolve the incoming slot through the graph. Project, device and rack selections give
        /// null.
        /// </summary>
        public Slot? GetSelectedSlot()
        {
            if (!(this.GetCurrentState() is SelectionState selection)) return null;

            if(selection is SlotsSelectedState slotsSelectedState)
                return slotsSelectedState.Slot;
            
            if (selection is ModuleSelectedState moduleSelectedState)
                return moduleSelectedState.Module.GetSlotIncoming(_solutionGraph);
            
            if (selection is AccessorySelectedState accessorySelectedState)
                return accessorySelectedState.Accessory.GetSlotIncoming(_solutionGraph);

            return null;

        }

        /// <summary>
        /// Each Select method wraps its argument in the matching message, with this client as
        /// sender, and hands it to Process. The transitions from SetTransitions decide the
        /// resulting state, and the single and collection overloads use the same message type.
        /// </summary>
        public void SelectDevice(Device device)
        {
            Process(new DevicesSelectedMessage(this, device));
        }

        public void SelectDevices(IEnumerable<Device> devices)
        {
            Process(new DevicesSelectedMessage(this, devices));
        }

        public void SelectProject(Project project)
        {
            Process(new ProjectsSelectedMessage(this, project));
        }

        public void SelectProjects(IEnumerable<Project> projects)
        {
            Process(new ProjectsSelectedMessage(this, projects));
        }

        public void SelectRack(Rack rack)
        {
            Process(new RackSelectedMessage(this, rack));
        }

        public void SelectRacks(IEnumerable<Rack> racks)
        {
            Process(new RackSelectedMessage(this, racks));
        }

        public void SelectSlot(Slot slot)
        {
            Process(new SlotsSelectedMessage(this, slot));
        }

        public void SelectSlots(IEnumerable<Slot> selectedSlots)
        {
            Process(new SlotsSelectedMessage(this, selectedSlots));
        }

        public void SelectModule(Module module)
        {
            Process(new ModuleSelectedMessage(this, module));
        }

        public void SelectModules(IEnumerable<Module> modules)
        {
            Process(new ModuleSelectedMessage(this, modules));
        }

        public void SelectAccessory(Accessory accessory)
        {
            Process(new AccessorySelectedMessage(this, accessory));
        }

        public void SelectAccessories(IEnumerable<Accessory> accessories)
        {
            Process(new AccessorySelectedMessage(this, accessories));
        }

        /// <summary>
        /// Sends BusinessWaitingForInputMessage, which every selection state has a transition for.
        /// </summary>
        public void ClearSelection()
        {
            Process(new BusinessWaitingForInputMessage(this));
        }


        /// <summary>
        /// We get a deep serialized StateMachineClientBusiness (where everything is a copy/new tree).
        /// This wont work for selection environment.
        /// This method matches known serialized copies back to the current tree with known types.
        /// This is required for the selection to work.
        /// </summary>
        private void LinkSelectedStateWithSolutionGraphObjects(INotificationSwitchable state)
        {
            // Only the listed state types are rebound; any other state is left unchanged.
            if (state is DevicesSelectedState devicesSelectedState)
            {
                devicesSelectedState.Devices = MapToSolutionGraph(devicesSelectedState.Devices);
            }
            else if (state is SlotsSelectedState slotsSelectedState)
            {
                slotsSelectedState.Slots = slotsSelectedState.Slots
                    .Select(slot =>
                    {
                        // The slot is looked up as a graph edge by Id. If that edge is not a Slot,
                        // the entry becomes null and is removed by the Where below.
                        if (!(_solutionGraph.GetEdge(slot.Id) is Slot edge))
                            return null;
                        var articleOfSlot = edge.ParentArticle(_solutionGraph);

                        // Among the slots of the edge's parent article, it picks the one equal to
                        // the deserialized slot, so the list ends up holding the graph's
                        // instances.
                        return _solutionGraph.GetSlots(articleOfSlot)
                            .FirstOrDefault(slot1 => slot1.Equals(slot));
                    })
                    .Where(s => s != null)
                    .ToList();
            }
            else if (state is AccessorySelectedState accessorySelectedState)
            {
                // An accessory selection holds a single Accessory rather than a list, and it is
                // replaced by the graph instance with the same Id.
                accessorySelectedState.Accessory = _solutionGraph.GetIdentifiable<Accessory>(accessorySelectedState.Accessory.Id);
            }
            else if (state is ModuleSelectedState moduleSelectedState)
            {
                moduleSelectedState.Modules = MapToSolutionGraph(moduleSelectedState.Modules);
            }
            else if (state is ProjectsSelectedState projectsSelectedState)
            {
                // Projects are matched by Id against the full list of projects in the graph, which
                // is scanned once for each project. Projects with no match are dropped.
                projectsSelectedState.Projects = projectsSelectedState.Projects
                    .Select(searchedProject => 
                        _solutionGraph.GetAllProjectsInGraph()
                            .FirstOrDefault(project => project.Id == searchedProject.Id))
                    .Where(p=> p != null)
                    .ToList();
            }
            else if (state is RackSelectedState rackSelectedState)
            {
                rackSelectedState.Racks = MapToSolutionGraph(rackSelectedState.Racks);
            }
        }

        /// <summary>
        /// Replaces each item with the graph instance that has the same Id, keeps the order, and
        /// drops items the graph does not return. For example, three racks where one Id is missing
        /// give a list of two. The trailing ! only silences the nullable warning on the result.
        /// </summary>
        private IList<T> MapToSolutionGraph<T>(IEnumerable<T> identifiables) where T: Identifiable
        {
            return identifiables
                .Select(i => _solutionGraph.GetIdentifiable<T>(i.Id))
                .Where(i => i != null)
                .ToList()!;
        }

        /// <summary>
        /// A null string leaves the current state unchanged.
        /// </summary>
        public void DeserializeState(string? serializedData)
        {
            if(serializedData == null)
                return;

            // TypeNameHandling.All makes the JSON carry type names, so the concrete state class is
            // recreated rather than a plain object.
            var settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.All
            };
            object? deserializedState = JsonConvert.DeserializeObject(serializedData, settings);
            if(deserializedState != null)
            {
                // The cast throws InvalidCastException if the JSON describes a type that is not an
                // IState.
                IState state = (IState)deserializedState;

                //Get the current same state from state machine
                IState stateMachineState = StateMachine.GetState(state.GetType());
                // Copies the Id of the registered instance of the same type, so the machine treats
                // the copy as that state.
                state.Id = stateMachineState.Id;

                // Relinking happens before SetCurrentState so that the state becomes current
                // already pointing at live graph objects.
                LinkSelectedStateWithSolutionGraphObjects(state);

                // The deserialized instance itself becomes current, while the registered instance
                // stays in the machine's states.
                StateMachine.SetCurrentState(state);

            }
        }

        /// <summary>
        /// After this call, state changes are no longer logged through OnStateChanged.
        /// </summary>
        public void Dispose()
        {
            this.Unsubscribe<IState>(OnStateChanged);
        }
    }
}
