/*
 * Shows the accessory page only when a reader is selected and at least one accessory option on it
 * is visible. Execute runs again whenever the reader choice or any accessory list changes. The
 * reader may be mobile or stationary. A page with every option hidden stays hidden, even when a
 * reader is chosen.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
	/// <summary>
	/// Its only output is the Visible flag of the accessory page; it does not change any option
	/// values.
	/// </summary>
	internal class AccessoryPageVisibility : IdentTriggeredActionBase
	{
		public AccessoryPageVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
			: base(serviceWrapper, modelInitializer)
		{
		}

		/// <summary>
		/// Includes the reader choices and every accessory row or option, because each of them can
		/// change whether something on the page is visible.
		/// </summary>
		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return CodeReaderStructureNames.SystemPage.MobileCodeReaderMlfb;
				yield return CodeReaderStructureNames.CameraAndLensPage.Name;
				yield return CodeReaderStructureNames.CameraAndLensPage.CodeReaderMlfb;
				yield return CodeReaderStructureNames.AccessoryPage.CableRows;
				yield return CodeReaderStructureNames.AccessoryPage.DiDoCableRows;
				yield return CodeReaderStructureNames.AccessoryPage.GeneralAccessoryRows;
				yield return CodeReaderStructureNames.AccessoryPage.LensAccessoryRows;
				yield return CodeReaderStructureNames.AccessoryPage.LensCover;
				yield return CodeReaderStructureNames.AccessoryPage.LensCoverExtender;
				yield return CodeReaderStructureNames.AccessoryPage.MountingRows;
				yield return CodeReaderStructureNames.AccessoryPage.PowerSupplyRows;
				yield return CodeReaderStructureNames.AccessoryPage.WebInterfaceCableRows;
			}
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			var accessoryPage = UserSelectionStructureHelper.GetPage(model, CodeReaderStructureNames.AccessoryPage.Name);

			var readerMlfb = CodeReaderHelper.GetSelectedMobileOrStationaryReader(model);
			var isReaderSelected = false == string.IsNullOrEmpty(readerMlfb);
			// Any stops at the first visible option, so later helpers are not called once a
			// visible one is found; with no reader, no options are looked up.
			accessoryPage.Visible = isReaderSelected && GetAccessoryOptions(model).Any(option => option.Visible);
		}

		/// <summary>
		/// Lists every accessory option checked for visibility; a new option added to the page must
		/// be added here and to Triggers, or the page may stay hidden.
		/// </summary>
		private static IEnumerable<UserSelectionConfiguratorBusinessObject> GetAccessoryOptions(IGraph model)
		{
			yield return CodeReaderStructureHelper.GetMountingAccessoryList(model);
			yield return CodeReaderStructureHelper.GetWebInterfaceCableList(model);
			yield return CodeReaderStructureHelper.GetLensCoverOption(model);
			yield return CodeReaderStructureHelper.GetLensCoverExtenderOption(model);
			yield return CodeReaderStructureHelper.GetLensAccessoryList(model);
			yield return CodeReaderStructureHelper.GetPowerSupplyAccessoryList(model);
			yield return CodeReaderStructureHelper.GetDiDoCableList(model);
			yield return CodeReaderStructureHelper.GetCableAccessoryList(model);
			yield return CodeReaderStructureHelper.GetGeneralAccessoryList(model);
		}
	}
}
