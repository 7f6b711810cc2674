/*
 * Sets the minimum code point size to the smallest size among the visible size options on the
 * system page. These are the DMC point size, barcode line size, text size, verification point size
 * and pattern-matching structure size. Execute re-reads all of them when any of them changes.
 */
using Cyravex.Graph;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
	internal class CalculateMinCodePointSize : IdentTriggeredActionBase
	{
		public CalculateMinCodePointSize(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(
			serviceWrapper, modelInitializer)
		{
		}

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
			var minCodePointSizeOption = CodeReaderStructureHelper.GetMinCodePointSizeOption(model);
			// Reuses the trigger names as option names, so Triggers and the options being compared
			// must stay identical.
			var minCodePointSizeOptions =
				Triggers.Select(t => UserSelectionStructureHelper.GetOptionOnPage(model, "SystemPage", t));
			// Example: DMC 0.2 visible, barcode 0.3 visible, others hidden gives min(0.2, 0.3,
			// 1000, 1000, 1000) = 0.2; if all are hidden, the result is 1000.
			minCodePointSizeOption.Value = minCodePointSizeOptions.Min(GetPixelPerDot);
		}

		private static double GetPixelPerDot(UserSelectionConfiguratorBusinessObject option)
		{
			// Hidden, unset or non-numeric options return 1000, so they never pull the minimum
			// below a real value.
			if (!option.Visible)
				return 1000d;
                
            if (option is UserSelectionConfiguratorOptionalInt optionalInt)
				return optionalInt.GetValueOrDefault(1000);

            if (option is UserSelectionConfiguratorOptionalDouble optionalDouble)
                return optionalDouble.GetValueOrDefault(1000d);

            return 1000d;
		}
	}
}
