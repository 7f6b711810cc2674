/*
 * Finds the deepest catalog folder for a device family among the given folders.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Services
{
    public interface IFamilyCatalogHelper
    {
        CatalogItem DeepestCatalogFolderByGivenDeviceFamily(string deviceFamily, IEnumerable<string> folders);
    }
}
