/*
 * Catalog grouping whose children are passed in as they are and whose title is the localized text
 * for its group name.
 */
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles;

internal class Group : CatalogGrouping
{
    private readonly IEnumerable<Catalog> _children;
    private readonly string _groupName;
    private readonly ILocalizationService _localizationService;

    public Group(IEnumerable<Catalog> children, string groupName, ILocalizationService localizationService)
    {
        _children = children;
        _groupName = groupName;
        _localizationService = localizationService;
    }

    public override IEnumerable<Catalog> GetItems()
    {
        // The sequence is returned as given; a lazy query runs again on each enumeration.
        return _children;
    }

    public override string GetTitle(CultureInfo cultureInfo)
    {
        // The culture argument is not used; the localization service decides the language.
        var title = _localizationService.GetProgramText(_groupName).Text;
        return title;
    }
}
