/*
 * Supplies the 828D periphery catalog. It wraps each loaded record in an item that can look up its
 * own count limit, gives the tooltip text for disabled items, and filters article numbers by
 * search text. MaxCountData828D holds one limit row for a pair of application area and software
 * package.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Periphery;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Periphery
{
    internal class MaxCountData828D
    {
        public int MaxCount { get; set; }

        public string? ApplicationArea { get; set; }

        public string? SoftwarePackage { get; set; }
    }

    internal class PeripheryContent828D : IPeripheryContent
    {
        /// <summary>
        /// Resource name passed to GenericJsonLoader for the periphery records.
        /// </summary>
        private const string FileName = "Cyravex.Tst.Product.Sinumerik.Sinumerik828D.Periphery.Structure.Periphery.json";
        private readonly ILocalizationService _localization;
        private readonly ISinumerikSearchTextProvider _searchTextProvider;
        private readonly IUpdateHandler _updateHandler;

        public PeripheryContent828D(IUpdateHandler updateHandler, ILocalizationService localization)
        {
            _updateHandler = updateHandler;
            _localization = localization;
            _searchTextProvider = new SinumerikSearchTextProvider(localization);
        }

        /// <summary>
        /// The Select runs deferred, so new item objects are created each time the result is
        /// enumerated.
        /// </summary>
        public IEnumerable<PeripheryItem> LoadItems()
        {
            return GenericJsonLoader.LoadItems<PeripheryData828D>(FileName)
                .Select(i => new PeripheryItem828D(i, _updateHandler));
        }

        public string DisabledToolTip => _localization.GetProgramText("Sinumerik.Periphery.828D.Disabled").Text;

        public IEnumerable<string> Filter(IEnumerable<string> mlfbs, string? searchText)
        {
            // A null or empty search returns the input unchanged.
            if (string.IsNullOrEmpty(searchText))
            {
                return mlfbs;
            }

            // The search text is lowercased with invariant rules, so matching expects the texts
            // from the search provider to be lowercase as well.
            string lowerSearchText = searchText.ToLowerInvariant();
            return mlfbs.Where(mlfb => _searchTextProvider.GetSearchTexts(mlfb).Contains(lowerSearchText));
        }
    }
}
