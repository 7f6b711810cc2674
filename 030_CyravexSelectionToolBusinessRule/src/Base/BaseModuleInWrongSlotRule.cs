/*
 * Requires every module of a subclass-given article group plugged in the device's racks to sit in
 * one of the subclass-given slot positions. With no such module nothing is checked. Any misplaced
 * module adds one violation for the whole device.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Attributes;
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
	/// <summary>
	/// Module of given article group must be plugged in one of the allowed slots.
	/// </summary>
	[Rule(ID = "Base_ModuleInWrongSlot", ApplicationScope = "Base", Description = "Modules must be installed in slot 1 or 2. Otherwise a constraint violation will be displayed.")]
	public abstract class BaseModuleInWrongSlotRule : BaseDeviceRule
	{
		#region Fields and Constructor

		protected abstract IEnumerable<int> AllowedSlots();
		protected abstract string ArticleGroupOfModule();

		protected BaseModuleInWrongSlotRule()
		{
			RuleType = "Error";
		}

		#endregion

		#region Methods

		/// <summary>
		/// Sealed, so subclasses change only the article group and the slot list, never the check
		/// itself.
		/// </summary>
		protected sealed override void OnDeviceSelected(ISolutionGraph deviceGraph)
		{
			Device device = GetDevice(deviceGraph);
			if (null == device)
				return;

			List<Module> modules = device.GetArticlesPluggedInRacks<Module>(deviceGraph)
				.Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupOfModule()))
				.ToList();
			if (!modules.Any())
				return;

			// Positions come from each module's incoming slot. With allowed slots 1 and 2, modules
			// in slots 1 and 3 fail.
			bool valid = modules
				.All(s => AllowedSlots().Contains(s.GetSlotIncoming(deviceGraph).SlotPositionInRack));

			if (!valid)
				ConstraintViolations.Add(new RuleConstraintViolation(device, this));
		}

		#endregion
	}

}
