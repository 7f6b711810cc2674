/*
 * Sets the required pixel-per-dot value to the largest value mapped from the visible quality
 * choices on the system page. Each quality option's text value is looked up in a fixed table.
 * Pattern identification then raises the result to at least 10. Execute runs again when any
 * quality option or the pattern choice changes.
 */
using Cyravex.Graph;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
	internal class CalculatePixelPerDot : IdentTriggeredActionBase
	{
		public CalculatePixelPerDot(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(
			serviceWrapper, modelInitializer)
		{
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return CodeReaderStructureNames.SystemPage.IdentifyPattern;
				foreach (var qualityOption in QualityOptions)
					yield return qualityOption;
			}
		}

		/// <summary>
		/// Quality option names are read from the system page; the text entry uses a literal name
		/// instead of a structure-name constant.
		/// </summary>
		private static IEnumerable<string> QualityOptions
		{
			get
			{
				yield return CodeReaderStructureNames.SystemPage.CodeQualityDmc;
				yield return CodeReaderStructureNames.SystemPage.CodeQualityBarcode;
				yield return "CodeQualityText";
				yield return CodeReaderStructureNames.SystemPage.CodeQualityVerification;
			}
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			var pixelPerDotOption = CodeReaderStructureHelper.GetPixelPerDotOption(model);
			var qualityOptions =
				QualityOptions.Select(t =>
					UserSelectionStructureHelper.GetStringOnPage(model, "SystemPage", t));
			// Example: DMC quality Medium (5) and barcode Good (1.5) give 5; with no visible
			// quality set, the result is 0.
			var maxQuality = qualityOptions.Max(GetPixelPerDot);

			var identifyPatternOption = CodeReaderStructureHelper.GetIdentifyPatternOption(model);
			// When pattern identification is on, the result is at least 10, so the example above
			// becomes 10.
			if (identifyPatternOption.ValueIsEqualTo(true))
			{
				maxQuality = Math.Max(maxQuality, 10d);
			}

			pixelPerDotOption.Value = maxQuality;
		}

		/// <summary>
		/// Maps each quality value to its pixel-per-dot figure; a value missing from the table
		/// contributes 0.
		/// </summary>
		private static readonly Dictionary<string,double> QualityToPixelPerDot = new Dictionary<string, double>()
        {
			{CodeReaderConstants.System.Quality.DmcGood, 3d},
			{CodeReaderConstants.System.Quality.DmcMedium, 5d},
			{CodeReaderConstants.System.Quality.DmcBad, 8d},
			{CodeReaderConstants.System.Quality.BarcodeGood, 1.5},
			{CodeReaderConstants.System.Quality.BarcodeMedium, 2d},
			{CodeReaderConstants.System.Quality.BarcodeBad, 4d},
			{CodeReaderConstants.System.Quality.TextGood, 15d},
			{CodeReaderConstants.System.Quality.TextBad, 35d},
			{CodeReaderConstants.System.Quality.VerificationDmc, 10d},
			{CodeReaderConstants.System.Quality.VerificationBarcode, 4d},
        };

        /// <summary>
        /// A hidden option, an unset option or an unknown value each give 0, which is neutral for
        /// Max because every table value is positive.
        /// </summary>
        private static double GetPixelPerDot(UserSelectionConfiguratorOptionalString option)
		{
			if (!option.Visible)
				return 0;

			if (!option.HasValue)
				return 0;

			var key = option.Value;
			if (!QualityToPixelPerDot.ContainsKey(key))
				return 0;

			return QualityToPixelPerDot[key];
		}
	}
}
