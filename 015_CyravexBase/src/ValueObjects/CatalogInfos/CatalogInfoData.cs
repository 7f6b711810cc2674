/*
 * A tree node of catalog information: title, header, description, content, an image name, child
 * nodes and titled links. Children and links keep insertion order. They can be added, and the text
 * properties set, only through internal members; outside code reads them as enumerations.
 */
using System.Collections.Generic;

namespace Cyravex.Base.ValueObjects.CatalogInfos
{
    public class CatalogInfoData
    {
        private readonly List<CatalogInfoData> _children = new List<CatalogInfoData>();
        private readonly List<CatalogInfoLink> _links = new List<CatalogInfoLink>();

        public IEnumerable<CatalogInfoData> Children => _children;

        public string Content { get; internal set; }

        public string Description { get; internal set; }

        public string Header { get; internal set; }

        public string Image { get; internal set; }

        public IEnumerable<CatalogInfoLink> Links => _links;

        public string Title { get; internal set; }

        internal void AddChild(CatalogInfoData child)
        {
            _children.Add(child);
        }

        internal void AddLink(string title, string target)
        {
            _links.Add(new CatalogInfoLink { Target = target, Title = title });
        }

        public class CatalogInfoLink
        {
            public string Target { get; internal set; }

            public string Title { get; internal set; }
        }
    }
}
