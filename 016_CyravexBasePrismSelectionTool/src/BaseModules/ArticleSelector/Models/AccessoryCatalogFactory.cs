/*
 * Builds an accessory catalog tree for one device by matching the device's main article against
 * the catalog ids in a named group and merging the folders of every matching catalog. Init must
 * run before GetRootChildren returns anything. On the first run for a given PriorityCache it walks
 * every catalog in the group and records a rank for each folder and article id. Every later
 * factory sharing that cache skips the walk and only orders its own merged folders and extra
 * articles by those ranks. Catalog items come from the product service one level at a time, unless
 * a parent already holds children.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Algorithms.TopologicalSort;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Models
{
    /// <summary>
    /// Subclasses supply the group name and the PriorityCache, and must call Init before the
    /// catalog is read.
    /// </summary>
    internal abstract class AccessoryCatalogFactory : ICatalogFactory
    {
        private readonly IProductService _productService;
        private readonly ISolutionGraph _graph;
        private readonly Device _device;
        private readonly CultureInfo _culture;
        private readonly IGroupService _groupService;
        private readonly bool _hasWildcards;

        /// <summary>
        /// Stays empty until Init replaces it with the merged, priority-ordered top-level folders.
        /// </summary>
        private List<CatalogItem> _roots = new List<CatalogItem>();

        protected AccessoryCatalogFactory(IProductService productService, ISolutionGraph graph, Device device,
            CultureInfo culture, IGroupService groupService, bool hasWildcards = true)
        {
            _productService = productService;
            _graph = graph;
            _device = device;
            _culture = culture;
            _groupService = groupService;
            _hasWildcards = hasWildcards;
        }

        public string LookUpId
        {
            // Always throws, because this factory serves several lookup ids at once rather than
            // one.
            get => throw new System.InvalidOperationException();
        }

        public bool HasArticles
        {
            // True when at least one group catalog id matches the main article's MLFB or its
            // BasedOnMlfb value; false when the device has no article.
            get => GetLookupIds().Any();
        }

        protected abstract PriorityCache PriorityCache { get; }

        protected abstract string GroupName { get; }

        /// <summary>
        /// For example, a GroupName of "FooCatalog" gives "Foo", which IsMatch strips from ids as
        /// "Foo_".
        /// </summary>
        private string CatalogIdPrefix => GroupName.Replace("Catalog", string.Empty);

        public IEnumerable<string> AllMlfbs()
        {
            // Queries each root folder again with its Source as the catalog id and the invariant
            // culture, instead of reading the children already built.
            return GetRootChildren().SelectMany(i => GetChildren(i.Source, i).Select(c => c.Mlfb));
        }


        public IEnumerable<CatalogItem> GetRootChildren()
        {
            return _roots;
        }

        /// <summary>
        /// Returns only children attached by CreateCatalog, with no service call.
        /// </summary>
        public IEnumerable<CatalogItem> GetChildren(CatalogItem parent)
        {
            return parent.Children.OfType<CatalogItem>();
        }

        /// <summary>
        /// Lazy iterator that returns nothing for an article, so the walks stop at articles.
        /// </summary>
        private IEnumerable<CatalogItem> GetChildrenInternal(CatalogItem parent, string catalogId)
        {
            if (parent.IsArticle)
                yield break;

            // Reuses children already attached to the parent; only a parent without children
            // triggers a product service query in the factory's culture.
            var items = parent.Children.Any()
                ? parent.Children.Select(c => c.Item).ToList()
                : _productService.GetFilteredAccessoryCatalogItems(_graph, _device, catalogId, parent, _culture).ToList();

            foreach (var folder in items)
            {
                // Drops folders that the service reports as having no children at this position,
                // so empty folders never reach the tree or the priority tables.
                if (_productService.HasChildren(catalogId, items, folder.Position) || folder.IsArticle)
                    yield return folder;
            }
        }

        /// <summary>
        /// Double-checked locking: the unlocked check lets most calls skip the lock, and the check
        /// inside the lock ensures only one caller fills a shared cache.
        /// </summary>
        protected void Init()
        {
            if (PriorityCache.Initialized)
            {
                _roots = CreateCatalog().ToList();
                return;
            }

            lock (PriorityCache)
            {
                if (PriorityCache.Initialized)
                {
                    _roots = CreateCatalog().ToList();
                    return;
                }

                InitStaticData();
                // Set before CreateCatalog, which indexes the priority dictionaries and needs them
                // filled.
                PriorityCache.Initialized = true;
                _roots = CreateCatalog().ToList();
            }
        }

        /// <summary>
        /// Ranks from every catalog in the group, not just the matching ones, so factories for
        /// different devices that share the cache order shared ids the same way.
        /// </summary>
        private void InitStaticData()
        {
            var catalogIds = _groupService.GetGroupMembers(GroupName);
            var folderPriorityCalculator = new PriorityCalculator(_hasWildcards);
            var articlePriorityCalculator = new PriorityCalculator(_hasWildcards);

            foreach (var lookupId in catalogIds)
            {
                var root = CreateRootItem(lookupId);
                var rootChildren = GetChildrenInternal(root, lookupId).ToList();
                folderPriorityCalculator.Include(rootChildren);

                foreach (var folder in rootChildren)
                {
                    var folderChildren = GetChildrenInternal(folder, lookupId);
                    articlePriorityCalculator.Include(folderChildren);
                }
            }

            folderPriorityCalculator.WritePriorities(PriorityCache.FolderPriorities);
            articlePriorityCalculator.WritePriorities(PriorityCache.ArticlePriorities);
        }


        private IEnumerable<CatalogItem> CreateCatalog()
        {
            var allFolders = new List<CatalogItem>();

            foreach (var lookUpRootItem in CreateRootItems())
            {
                foreach (var folder in GetChildrenInternal(lookUpRootItem, lookUpRootItem.Id).ToList())
                {
                    var allFolderChildren = GetChildrenInternal(folder, lookUpRootItem.Id).Cast<ICatalogItem>().ToList();

                    // A folder id already added from an earlier lookup id is merged instead of
                    // added twice.
                    var rootFolder = allFolders.FirstOrDefault(r => r.Id == folder.Id);
                    if (rootFolder == null)
                    {
                        // The first occurrence keeps its children in service order.
                        folder.Children = allFolderChildren;
                        allFolders.Add(folder);
                    }
                    else
                    {
                        // Later occurrences append only articles not already present, under
                        // Except's equality, sorted by their cached article rank; every such id
                        // must be in ArticlePriorities.
                        var additionalArticles = allFolderChildren.Except(rootFolder.Children)
                            .OrderBy(a => PriorityCache.ArticlePriorities[a.Id])
                            .ToList();
                        rootFolder.Children.AddRange(additionalArticles);
                    }
                }
            }

            // Every folder id must be in FolderPriorities, which InitStaticData filled from the
            // whole group.
            return allFolders.OrderBy(r => PriorityCache.FolderPriorities[r.Id]);
        }

        /// <summary>
        /// Direct matches on the main article's MLFB come first, then matches on its BasedOnMlfb
        /// value; an id that matches both is yielded twice.
        /// </summary>
        private IEnumerable<string> GetLookupIds()
        {
            var mainArticle = GetMainArticle();
            if (mainArticle == null)
                yield break;

            var catalogIds = _groupService.GetGroupMembers(GroupName).ToList();

            foreach (var c in catalogIds.Where(c => IsMatch(c, mainArticle.Mlfb)))
                yield return c;

            var basedOn = _productService.GetPropertyValueById(mainArticle.Mlfb, "BasedOnMlfb");
            if (basedOn.IsNull)
                yield break;

            foreach (var c in catalogIds.Where(c => IsMatch(c, basedOn.AsString())))
                yield return c;
        }

        public Article GetMainArticle()
        {
            var articles =
                _device.GetArticlesUnpluggedWithOrderOnly<Article>(_graph).ToList();
            // Prefers a Module outside the "Accessory" article group, then falls back to the first
            // article; returns null when the device has none.
            return articles.FirstOrDefault(a => a is Module && !_productService.IsMemberOfArticleGroup(a.Mlfb, "Accessory"))
                   ?? articles.FirstOrDefault();
        }

        private IEnumerable<CatalogItem> GetChildren(string catalogId, CatalogItem parent)
        {
            return _productService.GetFilteredAccessoryCatalogItems(_graph, _device, catalogId, parent,
                CultureInfo.InvariantCulture);
        }

        private IEnumerable<CatalogItem> CreateRootItems()
        {
            return GetLookupIds().Select(CreateRootItem);
        }

        /// <summary>
        /// A synthetic parent with Position "0" that stands for a whole catalog in the service
        /// queries.
        /// </summary>
        private static CatalogItem CreateRootItem(string id)
        {
            return new CatalogItem(id, "", null, null, null, true)
            {
                Position = "0"
            };
        }

        private bool IsMatch(string lookupId, string mlfb)
        {
            // The rest of the lookup id is used as a regular expression pattern and may match
            // anywhere in the MLFB; for example, "Foo_AB.*" becomes the pattern "AB.*".
            return Regex.IsMatch(mlfb, lookupId.Replace(CatalogIdPrefix + "_", ""));
        }

        /// <summary>
        /// Collects ordering constraints from the item lists it sees and turns them into
        /// consecutive integer ranks.
        /// </summary>
        private class PriorityCalculator
        {
            private readonly bool _withWildcards;
            private readonly HashSet<string> _ids = new HashSet<string>();
            private readonly Dictionary<string, HashSet<string>> _dependencies = new Dictionary<string, HashSet<string>>();

            public PriorityCalculator(bool withWildcards)
            {
                _withWildcards = withWildcards;
            }

            /// <summary>
            /// Each item's set gains every id that follows it in the same list, so the lists [A,B]
            /// and [B,C] give A→{B}, B→{C}, C→{}. Sets persist across calls, so constraints from
            /// all lists combine.
            /// </summary>
            public void Include(IEnumerable<CatalogItem> items)
            {
                var parents = new List<HashSet<string>>();

                foreach (var item in items)
                {
                    foreach (var parent in parents)
                    {
                        parent.Add(item.Id);
                    }

                    _ids.Add(item.Id);
                    if (!_dependencies.TryGetValue(item.Id, out var dependency))
                    {
                        dependency = new HashSet<string>();
                        _dependencies.Add(item.Id, dependency);
                    }

                    parents.Add(dependency);
                }
            }

            internal void WritePriorities(IDictionary<string, int> target)
            {
                var i = 0;

                // With wildcards, the ranks follow the TopologicalSorter order over the collected
                // constraints. Add throws if target already holds an id, so each cache is written
                // once.
                if (_withWildcards)
                {
                    var markings = _ids.ToDictionary(f => f, _ => new Marking());
                    foreach (var id in new TopologicalSorter<string>(_ids, GetDependencies, x => markings[x]).Sort())
                    {
                        target.Add(id, i++);
                    }
                }
                else
                {
                    // Without wildcards, the HashSet enumeration order alone assigns the ranks.
                    foreach (var id in _ids)
                    {
                        target.Add(id, i++);
                    }
                }
            }

            private IEnumerable<string> GetDependencies(string x) => _dependencies[x];
        }
    }
}
