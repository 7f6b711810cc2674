using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView;
using Cyravex.Base.SelectionTool.Configuration;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business.Messages;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Collections;
using Cyravex.Plugin;
using Cyravex.Windows.Clipboard;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
	/// <summary>
	///     Defines the base class for Clipboard commands to support copy-and paste and cut.
	/// </summary>
	public abstract class ClipboardCommand : BusinessCommand
	{
		private IClipboard _clipboard;
		private Cyravex.Windows.ICommandService _commandService;
		private IInsertStrategy _insertStrategy;
		protected IProjectTreeItemConverter _projectTreeItemConverter;
		protected IProjectTreeNotifier _projectTreeNotifier;

		/// <summary>
		/// Each service is resolved once from the service locator on first use and cached in its
		/// field.
		/// </summary>
		protected IClipboard Clipboard =>
			_clipboard ?? ( _clipboard = ServiceLocator.GetInstance<IClipboard>() );

		protected Cyravex.Windows.ICommandService CommandService =>
			_commandService ?? ( _commandService = ServiceLocator.GetInstance<Cyravex.Windows.ICommandService>() );

		protected IInsertStrategy InsertStrategy => _insertStrategy
		                                            ?? ( _insertStrategy =
			                                            ServiceLocator.GetInstance<IInsertStrategy>() );

		protected IProjectTreeItemConverter ProjectTreeItemConverter => _projectTreeItemConverter
		                                                                ?? ( _projectTreeItemConverter =
			                                                                ServiceLocator
				                                                                .GetInstance<IProjectTreeItemConverter>()
		                                                                );

		protected IEnumerable<IIdentifiable<string>> GetConnectedObjects(
			IEnumerable<IIdentifiable<string>> selectedObjects)
		{
			// Connections are looked up under the "Sizer" key; with none, the enumeration ends
			// before any selected object is checked.
			var globalConnections = ConnectionHelper.GetConnections( SolutionGraph, "Sizer" ).ToList();
			if ( !globalConnections.Any() )
			{
				yield break;
			}

			foreach ( var selectedObject in selectedObjects )
			{
				// Only the first connection whose source is the selected object counts; a match as
				// source wins over any match as target.
				var destination = globalConnections.FirstOrDefault( conn => conn.Source.Id == selectedObject.Id );
				if ( destination != null )
				{
					// The result is lazy, so the graph is read while the caller enumerates, not
					// when this method is called.
					yield return SolutionGraph.GetIdentifiable<Identifiable>( destination.Target.Id );
				}
				else
				{
					// When the object is no source, the source of its first incoming connection is
					// returned, so each selected object yields at most one peer.
					var source = globalConnections.FirstOrDefault( conn => conn.Target.Id == selectedObject.Id );
					if ( source != null )
					{
						yield return SolutionGraph.GetIdentifiable<Identifiable>( source.Source.Id );
					}
				}
			}
		}

		protected IProjectTreeNotifier ProjectTreeNotifier => _projectTreeNotifier
		                                                      ?? ( _projectTreeNotifier =
			                                                      ServiceLocator
				                                                      .GetInstance<IProjectTreeNotifier>() );

		protected bool IsEmptySlot( IIdentifiable<string> obj )
		{
			// A slot counts as empty only when no module or accessory is on it; any non-slot
			// object is never empty.
			return obj is Slot selectedSlot && !selectedSlot.HasModuleOrAccessory( SolutionGraph );
		}

		protected bool IsPortalViewActiv()
		{
			return StateMachineClientApplication.GetCurrentState() is ModuleInPortalSelectedState;
		}

		protected bool? IsSelectedSlotEmpty()
		{
			// Null means the business state is no selection state, or a selection other than a
			// slot.
			var selectedState = StateMachineClientBusiness.GetCurrentState() as SelectionState;
			if ( null == selectedState )
			{
				return null;
			}

			if ( selectedState is SlotsSelectedState state )
			{
				// This returns true when the slot is occupied, despite the method name.
				return state.Slot.HasModuleOrAccessory( SolutionGraph );
			}

			return null;
		}

		/// <summary>
		///     The methode creates the needed actions to perform an copy and paste/cut and paste command. The returned devices
		///     contain the connections to the devices and should be marked for update.
		/// </summary>
		/// <param name="graph">The <see cref="ISolutionGraph" /> with the data of the <see cref="Solution" />.</param>
		/// <param name="identifiable">
		///     One of the following objects:
		///     <see cref="Accessory" />, <see cref="Device" />, <see cref="Module" />, <see cref="Project" />,
		///     <see cref="Rack" />, <see cref="Slot" />.
		/// </param>
		/// <param name="businessStateMachineTrigger"></param>
		/// <param name="message"></param>
		/// <param name="action"></param>
		/// <param name="inverseAction"></param>
		/// <returns>the devices which the connections are updated</returns>
		protected static IIdentifiable<string> Remove( ISolutionGraph graph, IIdentifiable<string> identifiable,
			out Messaging.IMessage businessStateMachineTrigger, out string message,
			out IdentifiableMessage action, out IdentifiableMessage inverseAction )
		{
			IdentifiableMessage tmpAction = null;
			IdentifiableMessage tmpInverseAction = null;
			var tmpMessage = string.Empty;
			IIdentifiable<string> identifiableFact = null;
			Messaging.IMessage tmpBusinessStateMachineTrigger = null;
			// The type checks are not exclusive; each matching branch overwrites the outputs, so
			// the last matching type wins.
			if ( identifiable is Accessory accessory )
			{
				identifiableFact = RemoveAccessory( graph, accessory, out tmpBusinessStateMachineTrigger, out tmpMessage,
					out tmpAction, out tmpInverseAction );
			}

			if ( identifiable is Device device )
			{
				identifiableFact = RemoveDevice( graph, device, out tmpBusinessStateMachineTrigger, out tmpMessage,
					out tmpAction, out tmpInverseAction );
			}

			if ( identifiable is Module module )
			{
				identifiableFact = RemoveModule( graph, module, out tmpBusinessStateMachineTrigger, out tmpMessage,
					out tmpAction, out tmpInverseAction );
			}

			// A solution is itself a project but is excluded, so it is never removed here.
			if ( identifiable is Project project and not Solution )
			{
				identifiableFact = RemoveProject( graph, project, out tmpBusinessStateMachineTrigger, out tmpMessage,
					out tmpAction, out tmpInverseAction );
			}

			if ( identifiable is Rack rack )
			{
				identifiableFact = RemoveRack( graph, rack, out tmpBusinessStateMachineTrigger, out tmpMessage, out tmpAction,
					out tmpInverseAction );
			}

			if ( identifiable is Slot slot )
			{
				identifiableFact = RemoveSlot( graph, slot, out tmpBusinessStateMachineTrigger, out tmpMessage, out tmpAction,
					out tmpInverseAction );
			}

			// Outputs are copied from locals so every out parameter is set even when no branch
			// matched; then all of them are null and the message is empty.
			businessStateMachineTrigger = tmpBusinessStateMachineTrigger;
			message = tmpMessage;
			action = tmpAction;
			inverseAction = tmpInverseAction;
			return identifiableFact;
		}

		/// <summary>
		/// Removes an accessory from the solution graph, including the associated device network information.
		/// </summary>
		/// <param name="graph">The solution graph that contains data and relationships.</param>
		/// <param name="accessory">The accessory to be removed from the solution graph.</param>
		/// <param name="businessStateMachineTrigger">
		/// An output parameter that holds the trigger message used to transition the business state machine after the accessory's removal.
		/// </param>
		/// <param name="message">
		/// An output parameter that contains a descriptive message about the removal operation.
		/// </param>
		/// <param name="action">
		/// An identifiable message representing the action performed, including details regarding the removed accessory.
		/// </param>
		/// <param name="inverseAction">
		/// An identifiable message representing the inverse action, which may be used to revert the removal operation.
		/// </param>
		/// <returns>
		/// Returns the device from which the accessory was removed, providing details about the updated device state.
		/// </returns>
		private static Device RemoveAccessory( ISolutionGraph graph, Accessory accessory,
			out Messaging.IMessage businessStateMachineTrigger, out string message,
			out IdentifiableMessage action, out IdentifiableMessage inverseAction )
		{
			businessStateMachineTrigger = null;
			message = "SGA.AccessoryRemove";
			action = null;
			// The undo message is built before the accessory is removed, while the graph still
			// holds it.
			inverseAction = new AccessoryCreatedMessage( graph, accessory );
			// The owning device is read before removal, since the accessory is no longer in the
			// graph afterwards.
			var device = graph.GetDevice( accessory );
			device.LastWriteTime = DateTime.Now;
			graph.Remove( accessory );
			return device;
		}

		/// <summary>
		/// Removes a device from the solution graph, performing additional cleanup tasks such as resetting all network properties.
		/// </summary>
		/// <param name="graph">The ISolutionGraph instance containing devices, projects, and their relationships.</param>
		/// <param name="device">The Device instance to be removed from the solution graph.</param>
		/// <param name="businessStateMachineTrigger">Outputs a message trigger after the device is removed.</param>
		/// <param name="message">Outputs a message indicating the type of removal operation performed.</param>
		/// <param name="action">Outputs an identifiable message representing the action performed by the removal operation.</param>
		/// <param name="inverseAction">Outputs an identifiable message representing the inverse operation to undo this removal.</param>
		/// <returns>The project containing the removed device after the removal process.</returns>
		private static Project RemoveDevice( ISolutionGraph graph, Device device,
			out Messaging.IMessage businessStateMachineTrigger, out string message,
			out IdentifiableMessage action, out IdentifiableMessage inverseAction )
		{
			message = "SGA.DeviceRemove";
			// Both messages are built while the device is still in the graph.
			action = new DevicesRemovedMessage( graph, device );
			inverseAction = new DevicesCreatedMessage( graph, device );
			var project = graph.GetProject( device );
			project.LastWriteTime = DateTime.Now;
			// Network properties are reset before the device leaves the graph.
			BusinessCommandHelper.ResetAllNetworkProperties( graph, device, out _ );
			graph.Remove( device );
			// After removal the selection moves to the device's project.
			businessStateMachineTrigger = new ProjectsSelectedMessage( graph, project );
			return project;
		}

		/// <summary>
		/// Removes a module from the solution graph and updates the parent device.
		/// </summary>
		/// <param name="graph">The solution graph containing the module and its relationships.</param>
		/// <param name="module">The module to be removed from the solution graph.</param>
		/// <param name="businessStateMachineTrigger">
		/// A message indicating the trigger for state machine transitions after the removal. Currently always null.
		/// </param>
		/// <param name="message">A descriptive message indicating the operation performed.</param>
		/// <param name="action">
		/// An identifiable message describing the action performed on the module during removal. Currently null.
		/// </param>
		/// <param name="inverseAction">
		/// An identifiable message describing the inverse action to revert the removal, containing the removed module.
		/// </param>
		/// <returns>The parent device of the removed module.</returns>
		private static Device RemoveModule( ISolutionGraph graph, Module module,
			out Messaging.IMessage businessStateMachineTrigger, out string message,
			out IdentifiableMessage action, out IdentifiableMessage inverseAction )
		{
			businessStateMachineTrigger = null;
			message = "SGA.ModuleRemove";
			action = null;
			// The undo message is built before the module is removed, while its placement is still
			// known.
			inverseAction = new ModuleCreatedMessage( graph, module );
			var device = graph.GetDevice( module );
			device.LastWriteTime = DateTime.Now;
			graph.Remove( module );
			return device;
		}

		/// <summary>
		/// Removes a project from the specified solution graph and updates the relevant triggers and messages.
		/// </summary>
		/// <param name="graph">The solution graph containing the relationship structure of projects and their children.</param>
		/// <param name="project">The project to be removed from the solution graph.</param>
		/// <param name="businessStateMachineTrigger">Outputs a trigger message for the business state machine about the state changes.</param>
		/// <param name="message">Outputs a message describing the operation performed.</param>
		/// <param name="action">Outputs identifiable messages describing the action performed.</param>
		/// <param name="inverseAction">Outputs identifiable messages describing the inverse operation of the performed action.</param>
		/// <returns>The parent project of the removed project.</returns>
		private static Project RemoveProject( ISolutionGraph graph, Project project,
			out Messaging.IMessage businessStateMachineTrigger, out string message,
			out IdentifiableMessage action, out IdentifiableMessage inverseAction )
		{
			// The parent project is read twice before removal; both reads must happen before the
			// project leaves the graph.
			businessStateMachineTrigger =
				new ProjectsSelectedMessage( graph, graph.GetParent<Project>( project ) );
			message = "SGA.ProjectRemove";
			action = null;
			inverseAction = new ProjectCreatedMessage( graph, project );
			var parentProject = graph.GetParent<Project>( project );
			graph.Remove( project );
			return parentProject;
		}

		/// <summary>
		/// Removes a rack from the solution graph and performs related operations.
		/// </summary>
		/// <param name="graph">The ISolutionGraph instance representing the solution.</param>
		/// <param name="rack">The Rack object that should be removed from the solution graph.</param>
		/// <param name="businessStateMachineTrigger">Outputs the triggered message for the business state machine after the removal.</param>
		/// <param name="message">Outputs a descriptive message indicating the type of operation performed.</param>
		/// <param name="action">Outputs the identifiable message representing the removal action.</param>
		/// <param name="inverseAction">Outputs the inverse action associated with the removal, represented by an identifiable message.</param>
		/// <returns>The Device object associated with the removed rack.</returns>
		private static Device RemoveRack( ISolutionGraph graph, Rack rack, out Messaging.IMessage businessStateMachineTrigger, out string message,
			out IdentifiableMessage action, out IdentifiableMessage inverseAction )
		{
			message = "SGA.RackRemove";
			action = null;
			// The undo message and parent device are taken before the rack is removed.
			inverseAction = new RackCreatedMessage( graph, rack );
			var device = graph.GetDevice( rack );
			device.LastWriteTime = DateTime.Now;
			// The selection trigger moves to the owning device.
			businessStateMachineTrigger = new DevicesSelectedMessage( graph, device );
			graph.Remove( rack );
			return device;
		}

		/// <summary>
		/// Removes a specified slot from its associated device within the given solution graph.
		/// </summary>
		/// <param name="graph">The solution graph containing the slot and device structure.</param>
		/// <param name="slot">The slot to be removed from the associated device.</param>
		/// <param name="businessStateMachineTrigger">Outputs null as the trigger for state machine operations.</param>
		/// <param name="message">Outputs the reason for the removal as a descriptive message.</param>
		/// <param name="action">Outputs null as no specific action is tied to this operation.</param>
		/// <param name="inverseAction">Outputs null as no specific inverse action is tied to this operation.</param>
		/// <returns>The device associated with the removed slot.</returns>
		private static Device RemoveSlot( ISolutionGraph graph, Slot slot, out Messaging.IMessage businessStateMachineTrigger, out string message,
			out IdentifiableMessage action, out IdentifiableMessage inverseAction )
		{
			businessStateMachineTrigger = null;
			message = "SGA.SlotRemove";
			action = null;
			// Slot removal records no undo step, so it cannot be reverted through the inverse
			// action.
			inverseAction = null;
			var device = graph.GetDevice( slot );
			device.LastWriteTime = DateTime.Now;
			// Only the articles on the slot are removed; the slot itself stays in the graph.
			graph.Remove( slot.GetArticlesAll( graph ) );
			return device;
		}
	}
}
