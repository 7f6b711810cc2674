/*
 * Presents a CatalogInfoData node as a catalog item so information pages can sit in the catalog
 * tree. Most ICatalogItem members return fixed values or null. Texts, links and images come from
 * the wrapped node. GetChildren wraps each child node the same way, with this item as parent.
 */
using Cyravex.Business.SelectionTool.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Cyravex.Base.ValueObjects.CatalogInfos
{
    public class CatalogInfoItem : ICatalogItem
    {
        private const string ImageBasePath = @"data\Graphics\CatalogInfos";

        private readonly CatalogInfoData _info;

        public CatalogInfoItem(ICatalogItem parent, CatalogInfoData info)
        {
            _info = info;
            // A node with children becomes a CatalogInfo folder and a leaf becomes a
            // CatalogInfoDetail; every node gets the same Id.
            CatalogItemType = _info.Children.Any() ? "CatalogInfo" : "CatalogInfoDetail";
            Id = "CatalogInfos";
            ParentCatalogItem = parent;
            var uri = new Uri(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly()!.Location) ?? "", ImageBasePath, info.Image));
            Graphic = new CatalogItemImage(uri.ToString(), ImageTypes.Normal);
            Thumbnail = new CatalogItemImage(uri.ToString(), ImageTypes.Thumbnail);
            // Text reads the node's Title, which works here because _info was assigned first.
            Item = new CatalogItem(Id, Text, null, "CatalogInfo", parent);
        }

        public string AdditionalInfoUrl => null;

        public string CatalogItemType { get; }

        public string Content => _info.Content;

        public string Description => _info.Description;

        public CatalogItemImage Graphic { get; }

        public string Header => _info.Header;

        public string Id { get; }

        public bool IsEnabled => true;

        public bool IsFolder => true;

        public bool IsSearchable => false;

        public bool IsSmartSortAllowed => false;

        public bool IsTopItem => false;

        public CatalogItem Item { get; }

        public IEnumerable<CatalogInfoData.CatalogInfoLink> Links => _info.Links;

        public string Mlfb => null;

        public ICatalogItem ParentCatalogItem { get; set; }

        public string Position => null;

        public string SiosId => null;

        public string Text => _info.Title;

        public CatalogItemImage Thumbnail { get; }

        public bool IsArticle => false;

        public bool IsCommand => false;

        public bool IsDeviceFamily => false;

        public bool IsDeviceType => false;

        public bool IsFilter => false;

        public bool IsGrouping => false;

        public IEnumerable<string> IsEnabledTextIds { get; set; }

        public string ArticleType => null;

        public string ColorStatus { get; set; }

        public string ColorStatusText { get; set; }

        public string ColorStatusToolTip { get; set; }

        public int ProposedOrderQuantity { get; set; }

        public CatalogItemMilestone Milestone { get; set; }

        public void Create(Project target)
        {
        }

        public IEnumerable<ICatalogItem> GetChildren()
        {
            // Select is lazy, so every enumeration builds new wrapper objects.
            return _info.Children.Select(data => new CatalogInfoItem(this, data));
        }
    }
}
