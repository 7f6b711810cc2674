using System.Collections.Generic;
using Cyravex.Annotations;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;

namespace Cyravex.Base.SelectionEngine.Options.Article.Results
{
	/// <summary>
	/// A list of article result-options
	/// </summary>
	[PublicAPI]
	public class ResultListOption : CompositeOption
	{
		private readonly ICommercialService _commercialService;

		/// <summary>
		/// A nested list-option for child-configuration
		/// </summary>
		public ListOption<IArticleResultListItemOption> ResultChildren { get; } = new ListOption<IArticleResultListItemOption>("");

		/// <summary>
		/// Determines whether to shows the order quantity header
		/// </summary>
		public BoolOption ShowOrderQuantityHeader { get; } = new BoolOption(true, "");

		/// <summary>
		/// Determines whether to shows the price header
		/// </summary>
		public BoolOption ShowPriceHeader { get; } = new BoolOption(false, "");

		/// <summary>
		/// Creates a new instance of <see cref="ResultListOption"/>
		/// </summary>
		/// <param name="listHeader">Optional header for the list</param>
		public ResultListOption(ITstServiceWrapper tstServiceWrapper, string listHeader = "") : base(listHeader)
		{
			_commercialService = tstServiceWrapper.CommercialService;
			// The subscription keeps this option reachable from the service until Dispose removes
			// it.
			_commercialService.MallConnectionChanged += CommercialServiceOnMallConnectionChanged;

			// Runs the handler once so the price header reflects the current membership before any
			// connection change is raised, overriding the false default.
			CommercialServiceOnMallConnectionChanged();
		}

		private void CommercialServiceOnMallConnectionChanged()
		{
			// Price headers are shown only while the user is a member of the online shop; any
			// earlier user setting is overwritten on each connection change.
			ShowPriceHeader.Value = _commercialService.IsMember();
		}

		/// <summary>
		/// Parts are yielded in a fixed order: children, then the quantity header, then the price
		/// header.
		/// </summary>
		protected override IEnumerable<IConfigurationPart> ResolveParts()
		{
			yield return ResultChildren;
			yield return ShowOrderQuantityHeader;
			yield return ShowPriceHeader;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing)
			{
				// Unsubscribes after the base dispose, so the handler may still run while base
				// cleanup is in progress.
				_commercialService.MallConnectionChanged -= CommercialServiceOnMallConnectionChanged;
			}
		}
	}
}
