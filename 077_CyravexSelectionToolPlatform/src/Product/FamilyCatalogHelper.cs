/*
 * Walks a family catalog down a path of folder ids and returns the deepest CatalogItem reached.
 * The path is the family name followed by the given folders. Each step queries the "Family"
 * catalog under the current item and matches a single child by id, ignoring case and spaces. If
 * any step finds no match, the whole result is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.Product
{
    public sealed class FamilyCatalogHelper : IFamilyCatalogHelper
    {
        private readonly IProductService _productService;

        public FamilyCatalogHelper(IProductService productService)
        {
            _productService = productService;
        }

        public CatalogItem DeepestCatalogFolderByGivenDeviceFamily(string deviceFamily,
            IEnumerable<string> folders)
        {
            var familyCatalog = _productService.GetCatalog(deviceFamily);
            // ToList copies the folders, so inserting the family name does not change the caller's
            // collection.
            return DeepestCatalogFolderByGivenCatalogItem(familyCatalog.Root.Item, CombineFolders(folders.ToList(), deviceFamily));
        }

        private static List<string> CombineFolders(List<string> folders, string deviceFamily)
        {
            folders.Insert(0, deviceFamily);
            return folders;
        }

        private CatalogItem DeepestCatalogFolderByGivenCatalogItem(CatalogItem givenCatalogItem, ICollection<string> folders)
        {
            // An empty remaining path means every folder matched, and the current item is the
            // answer.
            if (!folders.Any())
            {
                return givenCatalogItem;
            }

            // SingleOrDefault throws when two children match. For example, "IO Module" and "Io
            // Module" both become "iomodule".
            var catalogItem = _productService.GetCatalog(@"Family", givenCatalogItem).SingleOrDefault(x => CompareStringsIgnoreCaseAndWhitespace(x.Id, folders.First()));
            // For the path [Fam, A, B], this finds Fam under the root, A under Fam and B under A,
            // then returns B. If A is missing, the result is null.
            return catalogItem != null ? DeepestCatalogFolderByGivenCatalogItem(catalogItem, GetUnderlyingFolders(folders)) : null;
        }

        private static bool CompareStringsIgnoreCaseAndWhitespace(string catalogId, string folderName)
        {
            return string.Equals(RemoveWhitespace(catalogId), RemoveWhitespace(folderName),
                StringComparison.OrdinalIgnoreCase);
        }

        private static string RemoveWhitespace(string value)
        {
            // Only space characters are removed; tabs and other whitespace stay and still affect
            // the comparison.
            return value.Replace(" ", "");
        }

        private static List<string> GetUnderlyingFolders(IEnumerable<string> folders)
        {
            // Drops the folder just matched and copies the rest for the next level of the
            // recursion.
            return folders.Skip(1).ToList();
        }
    }
}
