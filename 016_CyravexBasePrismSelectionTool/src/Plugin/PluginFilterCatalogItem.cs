/*
 * Represents a plugin's filters as one catalog entry beneath a parent catalog item. The filters
 * are taken once at construction, either from a PluginCatalogFolder or from a CatalogConfigurator.
 * Almost every ICatalogItem member returns a constant: the item is a non-searchable leaf flagged
 * only as a filter, with no graphics, article or Mlfb. Its displayed text is looked up in the
 * product service under the key "Plugin-Filter" for the current culture.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    public class PluginFilterCatalogItem : ICatalogItem
    {
        /// <summary>
        /// Supplies the culture each time Text is read.
        /// </summary>
        private readonly ICultureProvider _culture;
        private readonly IProductService _productService;

        /// <summary>
        /// The position is the parent's position plus ".9999", so a parent at "3.2" gives
        /// "3.2.9999". The Id joins the folder's position and "filter" with no separator, so folder
        /// position "5" gives "5filter".
        /// </summary>
        public PluginFilterCatalogItem(IProductService productService, ICultureProvider culture, ICatalogItem parent, PluginCatalogFolder folder)
        {
            _productService = productService;
            _culture = culture;
            ParentCatalogItem = parent;
            Position = parent.Position + ".9999";
            // ToList takes a snapshot, so later changes to the folder's filters do not reach this
            // item.
            Filters = folder.GetFilters().ToList();

            Id = folder.Position + "filter";
        }

        /// <summary>
        /// Unlike the folder overload, this one never sets Id, which therefore stays null.
        /// </summary>
        public PluginFilterCatalogItem(IProductService productService, ICultureProvider culture, ICatalogItem parent, CatalogConfigurator configurator)
        {
            _productService = productService;
            _culture = culture;
            ParentCatalogItem = parent;
            Position = parent.Position + ".9999";
            Filters = configurator.GetFilters().ToList();
        }

        /// <summary>
        /// Fixed at construction from the folder or configurator.
        /// </summary>
        public IEnumerable<ICatalogFilter> Filters { get; }

        #region ICatalogItem Members

        public string IdPrefix
        {
            get
            {
                return "";
            }
        }

        public string AdditionalInfoUrl
        {
            get
            {
                return null;
            }
        }

        public string CatalogItemType
        {
            get
            {
                return "Filter";
            }
        }

        public string Description
        {
            get
            {
                return null;
            }
        }

        public CatalogItemImage Graphic
        {
            get
            {
                return null;
            }
        }
        public string Id { get; }

        public bool IsEnabled
        {
            get
            {
                return true;
            }
        }

        public bool IsFolder
        {
            get
            {
                return false;
            }
        }

        public bool IsSearchable
        {
            get
            {
                return false;
            }
        }

        public bool IsSmartSortAllowed
        {
            get
            {
                return false;
            }
        }

        public bool IsTopItem
        {
            get
            {
                return false;
            }
        }

        public CatalogItem Item
        {
            get
            {
                return null;
            }
        }

        public string Mlfb
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The only ICatalogItem member with a setter here that is also filled by the constructors.
        /// </summary>
        public ICatalogItem ParentCatalogItem { get; set; }

        public string Position { get; }

        public string SiosId
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The text is looked up on every read with the culture current at that moment, so it
        /// follows culture changes without recreating the item.
        /// </summary>
        public string Text
        {
            get
            {
                return _productService.GetText("Plugin-Filter", _culture.GetCurrentCulture());
            }
        }

        public CatalogItemImage Thumbnail
        {
            get
            {
                return null;
            }
        }

        public bool IsArticle
        {
            get
            {
                return false;
            }
        }

        public bool IsCommand
        {
            get
            {
                return false;
            }
        }

        public bool IsDeviceFamily
        {
            get
            {
                return false;
            }
        }

        public bool IsDeviceType
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The only type flag of this item that is true.
        /// </summary>
        public bool IsFilter
        {
            get
            {
                return true;
            }
        }

        public bool IsGrouping
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// These settable members only store what callers assign and default to null or zero.
        /// </summary>
        public IEnumerable<string> IsEnabledTextIds { get; set; }

        public string ArticleType
        {
            get
            {
                return null;
            }
        }

        public string ColorStatus { get; set; }

        public string ColorStatusText { get; set; }

        public string ColorStatusToolTip { get; set; }

        public int ProposedOrderQuantity { get; set; }

        public CatalogItemMilestone Milestone { get; set; }

        public void Create(Project target)
        {
        }

        /// <summary>
        /// A filter entry is a leaf, so this yields an empty sequence.
        /// </summary>
        public IEnumerable<ICatalogItem> GetChildren()
        {
            yield break;
        }

        #endregion
    }
}
