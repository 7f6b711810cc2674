/*
 * Adds or removes the article container that holds DC link bridge adapter articles on one DC link
 * group. CreateDcLinkBridgeArticle adds a new DCLinkBridgesPack container with adapterCount
 * articles of AdapterMlfb, or removes the existing one when the count is 0.
 */
using System.Linq;
using Cyravex.Plugin;

namespace Desktop.DCLink.PlugIn.Types;

public class DcLinkBridgesPackManager
{
    private readonly IExtensibleGroup _dcLink;

    public const string AdapterMlfb = "6SL3162-2BB00-0AA0";

    public DcLinkBridgesPackManager(IExtensibleGroup dcLink)
    {
        _dcLink = dcLink;
    }

    public void RemoveAll()
    {
        var dcLinkBridgePackArticle = GetConnectedArticleContainer();
        if (dcLinkBridgePackArticle == null)
        {
            return;
        }
        _dcLink.Remove(dcLinkBridgePackArticle);
    }

    public void CreateDcLinkBridgeArticle(int adapterCount)
    {
        if (adapterCount == 0)
        {
            RemoveAll();
            return;
        }
        
        var articleContainer = _dcLink.CreateContainer("DCLinkBridgesPack");
        articleContainer.CreateArticles(AdapterMlfb, adapterCount);
    }

    /// <summary>
    /// Finds the first container holding any article with AdapterMlfb; RemoveAll removes only that
    /// one container.
    /// </summary>
    private IArticleContainer? GetConnectedArticleContainer()
    {
        return _dcLink.GetContainers().OfType<IArticleContainer>().FirstOrDefault(x => x.GetArticles().Any(y => y.Mlfb == DcLinkBridgesPackManager.AdapterMlfb));
    }
}
