/*
 * Keeps the 8600 extension module limit message in step with the CNX extension module list.
 * Whenever the selected power supply or the list's units change, it compares the unit count with
 * the 8600 maximum. It shows the formatted message once that maximum is reached and hides it
 * otherwise.
 */
using System.Collections.Generic;
using Cyravex.Business.Services;
using Cyravex.Graph;
using Cyravex.Shared;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.SelectiveHedging
{
	/// <summary>
	/// Sets the error text, which is displayed, if too many extension modules are plugged for a 8600 PSU.
	/// Also hides the error text, if the limit is not reached
	/// </summary>
	internal class TooManyPsu8600ExtensionModules : TriggeredAction
	{
		public TooManyPsu8600ExtensionModules(ServiceWrapper serviceWrapper) : base(serviceWrapper)
		{
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "SelectedPowerSupply";
				// The unit list trigger reruns the check after modules are added or removed, not
				// only after a PSU change.
				yield return "CnxExtensionModules.Units";
			}
		}
		
		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			UserSelectionConfiguratorList unitList = StructureHelper.GetCnxExtensionModulesUnits(model);
			// Without a unit list the message option keeps whatever state it had before.
			if(null == unitList)
				return;
			double maxExtensionModulesCount = ((IBaseProductService)ServiceWrapper.ProductService).GetPropertyValueById("SitopPsu8600", "MaxExtensionModulesCount", false).AsDouble();
			// The limit counts as reached at equality: with a maximum of 4, four units already
			// show the message.
			if (unitList.Count >= maxExtensionModulesCount)
			{
				SetMaxExtensionModulesState(model, true, maxExtensionModulesCount);
			}
			else
			{
				SetMaxExtensionModulesState(model, false, 0);
			}
		}

		private void SetMaxExtensionModulesState(IGraph model, bool activateOption, double maxModulesCount)
		{
			UserSelectionConfiguratorOptionalString maxExtensionModulesOption = StructureHelper.GetMaxExtensionModulesOption(model);
			if (null == maxExtensionModulesOption)
				return;
			string maxExtensionModulesText = ServiceWrapper.TextProvider.GetText("SitopPsu8600.MaxExtensionModulesText");
			// The count is inserted into the text. When the message is hidden, the text is still
			// rewritten, with 0 as the count.
			maxExtensionModulesText = StringFormatter.SimpleFormat(maxExtensionModulesText, maxModulesCount);
			maxExtensionModulesOption.Value = maxExtensionModulesText;
			maxExtensionModulesOption.Visible = activateOption;
		}
	}
}
