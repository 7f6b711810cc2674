/*
 * Key-only tree item handed to ConfiguredArticlePropertiesProvider, adding nothing to its base.
 */
using Cyravex.Base.Locale;

namespace Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare.ValueObject;

public class SolutionPropertyKeyTreeItem : PropertyKeyTreeItemBase
{
    public SolutionPropertyKeyTreeItem(string key) : base(key)
    {
    }
}
