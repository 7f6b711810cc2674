/*
 * Wraps a Device that already exists in the solution as a catalog entry of type "Other", so it can
 * be listed and copied into a project. Text, description, ids and images are read from the device
 * and from IProductService each time they are accessed, in the culture given at construction. The
 * entry has no children. Create is its only action, and it runs a LibraryCreateInSolutionCommand
 * against the target project.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.Product
{
    internal class DeviceCatalogItem : ICatalogItem
    {
        private readonly IProductService _productService;
        private readonly Device _device;
        private readonly CultureInfo _culture;

        public DeviceCatalogItem(IProductService productService, ISolutionGraph graph, CultureInfo culture, Device device, string position, ICatalogItem parent)
        {
            _productService = productService;
            _device = device;
            _culture = culture;
            Position = position;
            // The entry is disabled when the device has any ExtensibleGroup parent in the graph.
            // This is decided once here, so later graph changes do not update it.
            IsEnabled = !graph.GetParents<ExtensibleGroup>(device).Any();
            IsSearchable = false;
            // Id and Text read _device, _productService and _culture, so those fields must be
            // assigned before this line. Item keeps the text as it was at construction, while the
            // Text property is recomputed on each access.
            Item = new CatalogItem(Id, Text, null, "Other", parent, true);
        }

        public string AdditionalInfoUrl { get; }

        public string CatalogItemType
        {
            get { return "Other"; }
        }

        public string Description
        {
            // Returns null when the device has no "ItemNotes" property.
            get { return _device.GetProperty("ItemNotes")?.ToString(); }
        }

        public CatalogItemImage Graphic
        {
            get { return new CatalogItemImage(_device.DeviceTypeId, ImageTypes.Catalog); }
        }

        public string Id
        {
            get { return _device.Id; }
        }

        public bool IsEnabled { get; }

        public bool IsSearchable { get; }
        public bool IsSmartSortAllowed { get; }

        public bool IsTopItem { get; }

        public CatalogItem Item { get; }

        public string Mlfb
        {
            get { return _device.Name; }
        }

        public ICatalogItem ParentCatalogItem { get; set; }

        public string Position { get; }

        /// <summary>
        /// Returns the full product text of the device type in _culture, not an identifier taken
        /// from the device.
        /// </summary>
        public string SiosId
        {
            get { return _productService.GetText(_device.DeviceTypeId, _culture); }
        }

        public string Text
        {
            // For example, a device named "Drive_1" whose short type text is "Inverter" gives
            // "Drive_1 [Inverter]".
            get { return _device.Name + " [" + _productService.GetTextShort(_device.DeviceTypeId, _culture) + "]"; }
        }

        public CatalogItemImage Thumbnail
        {
            get { return new CatalogItemImage(_device.DeviceTypeId, ImageTypes.Catalog); }
        }

        public bool IsArticle { get { return false; } }

        public bool IsCommand { get { return false; } }

        public bool IsDeviceFamily { get { return false; } }

        public bool IsDeviceType { get { return false; } }

        public bool IsFilter { get { return false; } }

        public bool IsGrouping { get { return false; } }

        public IEnumerable<string> IsEnabledTextIds { get; set; }

        public string ArticleType
        {
            get { return null; }
        }

        public string ColorStatus { get; set; }

        public string ColorStatusText { get; set; }

        public string ColorStatusToolTip { get; set; }

        public int ProposedOrderQuantity { get; set; }

        public CatalogItemMilestone Milestone { get; set; }
        public bool IsFolder
        {
            get { return false; }
        }

        public void Create(Project target)
        {
            // Copies this device into the target project through the library command, with the
            // device as the command parameter.
            new LibraryCreateInSolutionCommand { Target = target }.Execute(_device);
        }

        /// <summary>
        /// FamilyCatalog asks this item for its children directly, so this device never shows
        /// sub-entries.
        /// </summary>
        public IEnumerable<ICatalogItem> GetChildren()
        {
            return Enumerable.Empty<ICatalogItem>();
        }
    }
}
