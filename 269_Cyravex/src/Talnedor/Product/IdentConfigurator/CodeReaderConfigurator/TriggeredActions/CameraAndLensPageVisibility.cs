/*
 * Shows the camera and lens page when pattern matching is selected, or when any visible size
 * option (DMC, barcode, text or verification) has a value. It reads the model only to set the
 * page's Visible flag.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
	internal class CameraAndLensPageVisibility : IdentTriggeredActionBase
	{
		public CameraAndLensPageVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
			: base(serviceWrapper, modelInitializer)
		{
		}

		/// <summary>
		/// Same trigger set as the minimum code point size calculation; pattern matching is sensed
		/// through its structure size option, not through the identify-pattern option.
		/// </summary>
		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return CodeReaderStructureNames.SystemPage.CodePointSizeDmc;
				yield return CodeReaderStructureNames.SystemPage.BarcodeLineSize;
				yield return CodeReaderStructureNames.SystemPage.TextSize;
				yield return CodeReaderStructureNames.SystemPage.CodePointSizeVerification;
				yield return CodeReaderStructureNames.SystemPage.MinStructureSizePatternMatching;
			}
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			var isPatternMatchingSelected = IsPatternSelected(model);

			var isDmcSelected = IsSelected(CodeReaderStructureHelper.GetCodePointSizeDmcOption(model));
			var isBarcodeSelected = IsSelected(CodeReaderStructureHelper.GetBarcodeLineSizeOption(model));
			var isTextSelected = IsSelected(CodeReaderStructureHelper.GetTextSizeOption(model));
			var isVerificationSelected = IsSelected(CodeReaderStructureHelper.GetCodePointSizeVerificationOption(model));

			var cameraAndLensPage = UserSelectionStructureHelper.GetPage(model, CodeReaderStructureNames.CameraAndLensPage.Name);

			// One selected size or pattern option is enough to show the page; with none, it is
			// hidden.
			cameraAndLensPage.Visible =
				isPatternMatchingSelected || isDmcSelected || isBarcodeSelected || isTextSelected || isVerificationSelected;
		}

		/// <summary>
		/// Pattern counts only when its option is visible and true.
		/// </summary>
		private static bool IsPatternSelected(IGraph model)
		{
			var identifyPattern = CodeReaderStructureHelper.GetIdentifyPatternOption(model);
			return identifyPattern.Visible && identifyPattern.ValueIsEqualTo(true);
		}

		/// <summary>
		/// A size option counts when it is visible and holds any value, including zero.
		/// </summary>
		private static bool IsSelected<T>(UserSelectionConfiguratorOptionalValue<T> option)
		{
			return option.Visible && option.HasValue;
		}
	}
}
