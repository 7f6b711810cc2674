/*
 * Shows the barcode line size and barcode code quality options only when the identify-barcode
 * option is visible and set to true. Both options follow the same flag, so hiding the parent also
 * hides them. Their values are not cleared.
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
	internal class BarcodeOptionsVisibility : IdentTriggeredActionBase
	{
		public BarcodeOptionsVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(
			serviceWrapper, modelInitializer)
		{
		}

		public override IEnumerable<string> Triggers
		{
			get { yield return CodeReaderStructureNames.SystemPage.IdentifyBarcode; }
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			var identifyBarcodeOption = CodeReaderStructureHelper.GetIdentifyBarcodeOption(model);

			// A hidden identify-barcode option counts as off, even if it still holds true.
			var visible = identifyBarcodeOption.Visible && identifyBarcodeOption.ValueIsEqualTo(true);

			var barcodeLineSizeOption = CodeReaderStructureHelper.GetBarcodeLineSizeOption(model);
			barcodeLineSizeOption.Visible = visible;

			var codeQualityBarcodeOption = CodeReaderStructureHelper.GetCodeQualityBarcodeOption(model);
			codeQualityBarcodeOption.Visible = visible;
		}
	}
}
