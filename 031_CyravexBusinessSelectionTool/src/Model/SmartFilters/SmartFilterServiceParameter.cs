/*
 * Carries the inputs for a smart-filter run: the article MLFBs to filter, each article's
 * properties keyed by name, the device type, the catalog position and whether several articles may
 * be chosen. Values are fixed by the constructors because every setter is private.
 */
using System;
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Model.SmartFilters
{
    public class SmartFilterServiceParameter
    {
        public SmartFilterServiceParameter(IEnumerable<string> mlfbsToFilter, Dictionary<string, Dictionary<string, ValueWithUnit>> articleProperties, string deviceType, string catalogPosition)
        {
            MlfbsToFilter = mlfbsToFilter;
            ArticleProperties = articleProperties;
            DeviceType = deviceType;
            CatalogPosition = catalogPosition;
        }

        /// <summary>
        /// A filter over the catalog folder's articles that may let the user pick more than one of them.
        /// </summary>
        public SmartFilterServiceParameter(IEnumerable<string> mlfbsToFilter, Dictionary<string, Dictionary<string, ValueWithUnit>> articleProperties, string deviceType, string catalogPosition, bool allowMultiSelection)
            : this(mlfbsToFilter, articleProperties, deviceType, catalogPosition)
        {
            // The four-argument constructor never sets this, so it stays false there.
            AllowMultiSelection = allowMultiSelection;
        }

        public bool AllowMultiSelection { get; private set; }

        /// <summary>
        /// The outer key identifies an article; the inner dictionary maps its property names to
        /// values.
        /// </summary>
        public Dictionary<string, Dictionary<string, ValueWithUnit>> ArticleProperties { get; private set; }
        public string CatalogPosition { get; private set; }

        public Action<string, bool> CreateArticleWithMultiplierAction { get; private set; }

        public string DeviceType { get; private set; }

        public IEnumerable<string> MlfbsToFilter { get; private set; }
    }
}
