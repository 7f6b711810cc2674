// ICatalogCommand: a command behind a catalog entry, found by its Id (missing from the first commit).
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Abstractions;

public interface ICatalogCommand
{
    string Id { get; }

    void OnExecute(ICatalogItem catalogItem, CatalogItemViewModel catalogItemViewModel);

    void OnShowInformation(ICatalogItem catalogItem, CatalogItemViewModel catalogItemViewModel);
}
