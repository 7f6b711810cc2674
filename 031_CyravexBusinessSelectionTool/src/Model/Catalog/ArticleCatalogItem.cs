/*
 * A catalog entry for one article that carries an Mlfb value and dispatches to the visitor's
 * article handler. Its clone prototype copies the name, id and Mlfb only.
 */
using Cyravex.Business.SelectionTool.Model.Catalog.Visitor;

namespace Cyravex.Business.SelectionTool.Model.Catalog;

public class ArticleCatalogItem : CatalogItem
{
    public ArticleCatalogItem(string name, string id, string mlfb) : base(name, id)
    {
        Mlfb = mlfb;
    }
    public string Mlfb { get; }

    public override T Visit<T>(ICatalogVisitor<T> visitor)
    {
        return visitor.DoForArticleCatalogItem(this);
    }

    protected override ICatalogNode CreateClonePrototype()
    {
        return new ArticleCatalogItem(Name, Id, Mlfb);
    }
}
