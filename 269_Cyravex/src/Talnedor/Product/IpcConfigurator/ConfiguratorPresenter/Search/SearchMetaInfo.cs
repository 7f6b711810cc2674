/*
 * Settings handed to a search view model: the callbacks it invokes when a filter changes, a match
 * is found or navigation starts, the filter lists and popup flags, and the text provider and text
 * ids for the watermark and tooltip. Only SearchType and CharacterCasing are set by the
 * constructor, and SearchType can't change afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Cyravex.Text;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Search
{
	internal class SearchMetaInfo
	{
		#region Public Properties

		public Action<string> OnIpcFamilyTypeFilterChanged { get; set; }

		public Action<string> OnPriceGroupFilterChanged { get; set; }

		/// <summary>
		/// If this is still null when SearchViewModel is constructed, the view model assigns its
		/// own handler, which opens the found popup.
		/// </summary>
		public Action<string> OpenMlfbFoundPopUp { get; set; }

		public Action<string> StartNavigation { get; set; }

		public bool CaseSensitive { get; set; }

		public CharacterCasing CharacterCasing { get; set; }

		public IEnumerable<string> IpcFamilyTypes { get; set; }

		/// <summary>
		/// When this is not empty it is used in place of the text looked up through
		/// WatermarkTextId.
		/// </summary>
		public string LocalizedWatermarkText { get; set; }

		public IEnumerable<string> PriceGroups { get; set; }

		public SearchTypes SearchType { get; private set; }

		public bool ShowIpcFilterPopUp { get; set; }

		public bool ShowMlfbFoundPopUp { get; set; }

		public ITextProvider<string> TextProvider { get; set; }

		public string ToolTipText { get; set; }

		public string WatermarkTextId { get; set; }

		#endregion

		#region Constructor
		
		public SearchMetaInfo(SearchTypes searchType, CharacterCasing characterCasing)
		{
			SearchType = searchType;
			CharacterCasing = characterCasing;
		}
		#endregion
	}
}
