/*
 * Extension methods that attach extension associations and slots to a Module in the solution
 * graph. Both store their edges as self-loops on the module, and AddSlots numbers new slots after
 * the ones the module already has.
 */
using System;
using System.Linq;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model.Extensions
{
	public static class ModuleExtensions
	{
		public static void AddExtension(this Module module, IdentifiableAssociation association, ISolutionGraph graph)
		{
			if (module == null)
				throw new ArgumentNullException("module");
			if (graph == null)
				throw new ArgumentNullException("graph");
			if (null == association)
				throw new ArgumentNullException("association");

			// Forces a self-loop on the module before the duplicate check, as Device's Add does
			// for devices.
			if (association.Source == null || (Module) association.Source != module)
				association.Source = module;
			if (association.Target == null || (Module) association.Target != module)
				association.Target = module;

			if (graph.ExistsIdentifiableAssociation(association))
				throw new SolutionGraphException("association exists");

			graph.AddEdge(association);
		}

		public static void AddSlots(this Module module, ISolutionGraph graph, params Slot[] slot)
		{
			if (module == null)
				throw new ArgumentNullException("module");
			if (graph == null)
				throw new ArgumentNullException("graph");
			if (slot == null)
				throw new ArgumentNullException("slot");

			if (!graph.Exists(module))
				throw new SolutionGraphException("module does not exist");

			//find position for slot(s)
			int slotPosition =
				graph.GetOutgoingEdges(module, AggregationType.None).Where(n => n.Type == "Slot").Cast<Slot>().Count();

			foreach (var segment in slot)
			{
				if (graph.Exists(segment))
					throw new SolutionGraphException("slot exists");

				graph.AddEdge(segment);
				// Existence checks are skipped here because the module was already verified above.
				module.Plug(graph, segment, slotPosition, false);
				slotPosition++;
			}
		}

		private static void Plug(this Module module, ISolutionGraph graph, Slot slot, int slotPosition, bool checkNodeExistence)
		{
			if (checkNodeExistence)
			{
				if (!graph.Exists(module))
					throw new SolutionGraphException("module does not exist");
				if (!graph.Exists(slot))
					throw new SolutionGraphException("slot does not exist");
			}

			// A slot is stored as a self-loop on the module and carries its own position.
			slot.Source = module;
			slot.Target = module;
			slot.SlotPositionInRack = slotPosition;
		}
	}
}
