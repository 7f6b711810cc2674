/*
 * Keeps per-article properties (article text, maker and article group membership) in a structured
 * context named "NonPersistentProperties", with one group per property key and one category per
 * prefixed mlfb holding the values as elements. Reads go through GetCategory, which only looks
 * things up and yields empty results when anything is missing. Writes go through
 * GetOrCreateCategory, which resolves the context, group and category via
 * StructuredContextServiceHelper. String properties hold one element that each set replaces, while
 * list properties hold distinct names. Product availability is kept apart in an in-memory cache,
 * where the presence of an mlfb key means available.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Helper;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Cache;
using Cyravex.ServiceLocation;
using Cyravex.Structures;

namespace Cyravex.SelectionTool.Platform.Product
{
	public class NonPersistentProductService : INonPersistentProductService
	{
		/// <summary>
		/// Used as a set: only the key matters, the stored value is always true and is never read
		/// back.
		/// </summary>
		private readonly ICache<string, bool> _productAvailabilityCache;
		private IProductService _productService;
		private IStructuredContextService _structuredContextService;
        private const string MlfbPrefix = "Mlfb_";
        private const string ContextName = "NonPersistentProperties";

		public NonPersistentProductService()
		{
			_productAvailabilityCache = new Cache<string, bool>();
		}

        /// <summary>
        /// Both services are resolved from the ServiceLocator on first use and then reused, so
        /// constructing this class does not touch the locator.
        /// </summary>
        private IProductService ProductService => _productService ?? (_productService = ServiceLocator.Current.GetInstance<IProductService>());
        private IStructuredContextService StructuredContextService => _structuredContextService ?? (_structuredContextService = ServiceLocator.Current.GetInstance<IStructuredContextService>());

        /// <summary>
        /// Skips names already present, so repeated calls keep the list distinct; adding "A" twice
        /// leaves a single "A" element.
        /// </summary>
        private void AddListValue(string mlfb, string value, string propertyKey)
        {
	        var category = GetOrCreateCategory(propertyKey, mlfb);
            if (category.Elements.All(e => e.Name != value))
            {
                category.AddElement(new Element { Name = value });
            }
        }

        public string GetArticleText(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            return GetStringValue(mlfb, "ArticleText");
        }

        private Category GetCategory(string propertyKey, string mlfb)
		{
            // Lookup only, nothing is created here; a missing context or group ends in null, and
            // the null-conditional on c tolerates null entries in Contexts.
            var context = StructuredContextService.StructuredContextContainer.Contexts.FirstOrDefault(c => c?.Name == ContextName);
            var group = context?.Groups.FirstOrDefault(g => g.Name == propertyKey);

            // calling application do not use special product and article groups
            if (group is null)
            {
                return null;
            }

            // Categories are keyed by prefixed mlfb, so mlfb "X1" is stored under "Mlfb_X1".
            var prefixedMlfb = GetPrefixedMlfb(mlfb);
			var category = group.Categories.FirstOrDefault(g => g.Name == prefixedMlfb);

			// it it is, use the category
			return category;
		}

		/// <summary>
		/// Returns a lazy projection of element names, or an empty sequence when no category
		/// exists, so callers never get null.
		/// </summary>
		private IEnumerable<string> GetListValue(string mlfb, string propertyKey)
        {
            var category = GetCategory(propertyKey, mlfb);

            if (category == null)
            {
                return Enumerable.Empty<string>();
            }

            return category.Elements.Select(e => e.Name);
        }

		/// <summary>
		/// Write-side counterpart of GetCategory, resolving each level through the helper by the
		/// same context name, property key and prefixed mlfb.
		/// </summary>
		private Category GetOrCreateCategory(string propertyKey, string mlfb)
        {
	        var context = StructuredContextServiceHelper.GetStructuredContext(StructuredContextService, ContextName);
	        var group = StructuredContextServiceHelper.GetGroup(context, propertyKey);
	        var category = StructuredContextServiceHelper.GetCategory(group, GetPrefixedMlfb(mlfb));
	        return category;
        }

		private static string GetPrefixedMlfb(string mlfb)
		{
			return MlfbPrefix + mlfb;
		}

		/// <summary>
		/// Single-valued read: the first element's name is the value; a missing category and an
		/// empty category both give an empty string.
		/// </summary>
		private string GetStringValue(string mlfb, string propertyKey)
		{
			var category = GetCategory(propertyKey, mlfb);

			// calling application do not use special product and article groups
			if (category is null)
			{
				return string.Empty;
			}

			// it it is, use the category
			if (category.Elements.FirstOrDefault() is Element firstElement)
			{
				return firstElement.Name;
			}

			return string.Empty;
		}

        public bool IsMemberOfArticleGoup(string mlfb, string articleGroup)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            if (string.IsNullOrEmpty(articleGroup))
            {
                throw new ArgumentNullException(nameof(articleGroup));
            }

            // Membership is read only from this service's own context data.
            return GetListValue(mlfb, "ArticleGroup").Contains(articleGroup);
        }

        public bool IsProductAvailable(string mlfb)
        {
	        return _productAvailabilityCache.ContainsKey(mlfb);
        }

        public void RemoveAllMembersOfArticleGroup(string articleGroup)
        {
            if (string.IsNullOrEmpty(articleGroup))
            {
                throw new ArgumentNullException(nameof(articleGroup));
            }

            // Candidates come from ProductService with its own IsMemberOfArticleGroup check, not
            // from this class's context; the query is lazy and is evaluated while the foreach
            // runs.
            var allArticles = ProductService.GetAllMlfb(EditionsFilterMode.Use).Where(article => ProductService.IsMemberOfArticleGroup(article, articleGroup));

            foreach (var article in allArticles)
            {
                RemoveAsMemberOfArticleGroup(article, articleGroup);
            }
        }

        public void RemoveAsMemberOfArticleGroup(string mlfb, string articleGroup)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            if (string.IsNullOrEmpty(articleGroup))
            {
                throw new ArgumentNullException(nameof(articleGroup));
            }

            RemoveListValue(mlfb, articleGroup, "ArticleGroup");
        }

        /// <summary>
        /// A missing category means nothing to remove and nothing is created; the ToList snapshot
        /// lets elements be removed while iterating, and every element with a matching name is
        /// removed.
        /// </summary>
        private void RemoveListValue(string mlfb, string value, string propertyKey)
        {
            var category = GetCategory(propertyKey, mlfb);
            if (category == null)
            {
                return;
            }

            foreach (var element in category.Elements.Where(e => e.Name == value).ToList())
            {
                category.RemoveElement(element);
            }
        }

        public void SetArticleText(string mlfb, string text)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            if (string.IsNullOrEmpty(text))
            {
                throw new ArgumentNullException(nameof(text));
            }

            SetStringValue(mlfb, text, "ArticleText");
        }

        public void SetAsMemberOfArticleGroup(string mlfb, string articleGroup)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            if (string.IsNullOrEmpty(articleGroup))
            {
                throw new ArgumentNullException(nameof(articleGroup));
            }

            AddListValue(mlfb, articleGroup, "ArticleGroup");
        }

        /// <summary>
        /// The cache changes only when the requested state differs from the current one: true adds
        /// the key once, false removes it if present.
        /// </summary>
        public void SetProductAvailabilty(string mlfb, bool available)
        {
	        var containsItem = _productAvailabilityCache.ContainsKey(mlfb);
	        if (available && !containsItem)
	        {
				_productAvailabilityCache.Add(mlfb, true);
	        }

	        if (!available & containsItem)
	        {
				_productAvailabilityCache.RemoveValue(mlfb);
	        }
		}

        public void SetArticleCustomMaker(string mlfb, string maker)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            if (string.IsNullOrEmpty(maker))
            {
                throw new ArgumentNullException(nameof(maker));
            }

            SetStringValue(mlfb, maker, "Maker");
        }

        public string GetArticleCustomMaker(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException(nameof(mlfb));
            }

            return GetStringValue(mlfb, "Maker");
        }

        /// <summary>
        /// Clears every existing element and then adds one, which keeps string properties
        /// single-valued; ToList snapshots the elements before removal.
        /// </summary>
        private void SetStringValue(string mlfb, string value, string propertyKey)
        {
	        var category = GetOrCreateCategory(propertyKey, mlfb);

            foreach (var element in category.Elements.ToList())
            {
                category.RemoveElement(element);
            }

            category.AddElement(new Element { Name = value });
        }
    }
}
