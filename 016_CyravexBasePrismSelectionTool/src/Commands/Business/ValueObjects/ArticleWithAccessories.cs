/*
 * Pairs an Mlfb with accessory Mlfbs, both set only in the constructor; ArticleWithProperties and
 * IoLinkArticle derive from it.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;

public class ArticleWithAccessories
{
    public ArticleWithAccessories(string mlfb, IEnumerable<string> accessoryMlfbs)
    {
        Mlfb = mlfb;
        AccessoryMlfbs = accessoryMlfbs;
    }

    public IEnumerable<string> AccessoryMlfbs { get; private set; }
    public string Mlfb { get; private set; }
}
