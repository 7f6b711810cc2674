/*
 * Sets start values on both antenna pages. Any panel feedthrough or lightning protection option
 * that has no value is set to false, and existing choices are left alone. SetVisibilityAntenna
 * then hides each of the six cable options on a page that has no value. Cable options that already
 * hold a value keep their current visibility.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core.TriggeredActions.Graphic
{
	internal class InitializeAntenna : WlanDistanceConfiguratorTriggeredAction
	{
		public InitializeAntenna(WlanDistanceConfiguratorMetaInfos serviceWrapper) : base(serviceWrapper)
		{
		}

		public override IEnumerable<string> Triggers
		{
			get { yield return "WlanDistanceConfigurator"; }
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			// Only unset flags get the default, so running this action again does not overwrite a
			// user's choice.
			UserSelectionConfiguratorOptionalBool panelFeedthroughOption = WlanDistanceStructureHelper.GetPanelFeedthroughOption(model, "AntennaPage1");
			if (!panelFeedthroughOption.HasValue)
			{
				panelFeedthroughOption.Value = false;
			}

			panelFeedthroughOption = WlanDistanceStructureHelper.GetPanelFeedthroughOption(model, "AntennaPage2");
			if (!panelFeedthroughOption.HasValue)
			{
				panelFeedthroughOption.Value = false;
			}

			UserSelectionConfiguratorOptionalBool lightningProtectionOption = WlanDistanceStructureHelper.GetLightningProtectionOption(model, "AntennaPage1");
			if (!lightningProtectionOption.HasValue)
			{
				lightningProtectionOption.Value = false;
			}

			lightningProtectionOption = WlanDistanceStructureHelper.GetLightningProtectionOption(model, "AntennaPage2");
			if (!lightningProtectionOption.HasValue)
			{
				lightningProtectionOption.Value = false;
			}

			// The visibility pass runs for both pages with the same six cable names, one call per
			// antenna page.
			SetVisibilityAntenna(model, "AntennaPage1");
			SetVisibilityAntenna(model, "AntennaPage2");
		}

		/// <summary>
		/// Hides each empty cable option of one antenna page. It never sets Visible to true, so it
		/// can only reduce what is shown. An option that already has a value is not touched.
		/// </summary>
		private static void SetVisibilityAntenna(IGraph model, string nameAntenna)
		{
			UserSelectionConfiguratorOptionalString cableOption = WlanDistanceStructureHelper.GetCableOption(model, nameAntenna, "CableAccessPointToAntenna");
			if (!cableOption.HasValue)
			{
				cableOption.Visible = false;
			}

			cableOption = WlanDistanceStructureHelper.GetCableOption(model, nameAntenna, "CableAccessPointToPanelFeedthrough");
			if (!cableOption.HasValue)
			{
				cableOption.Visible = false;
			}

			cableOption = WlanDistanceStructureHelper.GetCableOption(model, nameAntenna, "CableAccessPointToLightningProtection");
			if (!cableOption.HasValue)
			{
				cableOption.Visible = false;
			}

			cableOption = WlanDistanceStructureHelper.GetCableOption(model, nameAntenna, "CablePanelFeedthroughToAntenna");
			if (!cableOption.HasValue)
			{
				cableOption.Visible = false;
			}

			cableOption = WlanDistanceStructureHelper.GetCableOption(model, nameAntenna, "CablePanelFeedthroughToLightningProtection");
			if (!cableOption.HasValue)
			{
				cableOption.Visible = false;
			}

			cableOption = WlanDistanceStructureHelper.GetCableOption(model, nameAntenna, "CableLightningProtectionToAntenna");
			if (!cableOption.HasValue)
			{
				cableOption.Visible = false;
			}
		}
	}
}
