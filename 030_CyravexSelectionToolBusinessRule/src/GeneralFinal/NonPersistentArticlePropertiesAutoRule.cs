/*
 * Moves the ArticleText and Maker properties of each device article out of the article instance
 * and into the non-persistent product service, keyed by the article's Mlfb. It also adds the
 * article to the IgnoredInMlfbConverter group or removes it from that group. When accepts every
 * device, and the per-device work happens in OnDeviceSelected.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

/// <summary>
/// Wenn ein Hardware-Artikel eine der Artikel-Eigenschaften "Maker" oder "ArticleText" besitzt und im Produktdaten-Service nicht existiert,
/// wird die nichtpersistente Artikel-Eigenschaft an den Produktdaten-Service übergeben und von der jeweiligen Instanzt entfernt.
/// </summary>
public class NonPersistentArticlePropertiesAutoRule : BaseDeviceAutoRule
{
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        // If no device can be taken from the graph, nothing is done for that graph.
        Device? d = GetDevice(deviceGraph);
        if (d is null)
        {
            return;
        }
        
        // The device-type check runs once per device; it decides the else-branch at the end of the
        // loop.
        var isConfigurableIpcDeviceType = ProductService.IsConfigurableIpcDeviceType(d.DeviceTypeId);

        var articles = deviceGraph.GetChildren<Article>(d, false);
        // The service is resolved once per device and is used for every article of that device.
        INonPersistentProductService nonPersistentProductService = ServiceLocator.Current.GetInstance<INonPersistentProductService>();

        foreach (var article in articles)
        {
            // Articles without an Mlfb are skipped, because each service call below needs the Mlfb
            // as its key.
            if (string.IsNullOrEmpty(article.Mlfb))
            {
                continue;
            }

            //ArticleText for the non-persistent article will be handled by the productservice.
            if (article.ContainsKey(ArticleProperties.Keys.ArticleText) == true)
            {
                    // The property is removed even when its value is empty or not a string; only
                    // non-empty text reaches the service.
                    string? articleText = article.GetProperty(ArticleProperties.Keys.ArticleText) as string;
                    article.RemoveProperty(ArticleProperties.Keys.ArticleText);
                    if (!string.IsNullOrEmpty(articleText))
                    {
                        nonPersistentProductService.SetArticleText(article.Mlfb, articleText);
                    }
            }

            //Maker for the non-persistent article will be handled by the productservice.
            if (article.ContainsKey(ArticleProperties.Keys.Maker) == true)
            {
                // A missing or non-string value becomes null here.
                string? maker = article.GetProperty(ArticleProperties.Keys.Maker) as string;
                article.RemoveProperty(ArticleProperties.Keys.Maker);
                // With the one predefined maker value, the article leaves the ForeignProduct
                // group. Any other value, including null, is stored as a custom maker, and the
                // article joins ForeignProduct.
                if (maker == ArticleProperties.Values.Maker.Siemens)
                {
                    nonPersistentProductService.RemoveAsMemberOfArticleGroup(article.Mlfb, ArticleProperties.Values.ArticleGroup.ForeignProduct);
                }
                else
                {
                    nonPersistentProductService.SetArticleCustomMaker(article.Mlfb, maker);
                    nonPersistentProductService.SetAsMemberOfArticleGroup(article.Mlfb, ArticleProperties.Values.ArticleGroup.ForeignProduct);
                }
            }
            
            // If the product service recognises the Mlfb as an article id, the article leaves
            // IgnoredInMlfbConverter. Otherwise it joins that group unless the device type is
            // configurable, in which case the membership is left unchanged.
            if (ProductService.IdIsArticle(article.Mlfb)) // 1P mlfb is Customarticle
            {
                nonPersistentProductService.RemoveAsMemberOfArticleGroup(article.Mlfb, ArticleProperties.Values.ArticleGroup.IgnoredInMlfbConverter);
            }
            else if (isConfigurableIpcDeviceType == false)
            {
                nonPersistentProductService.SetAsMemberOfArticleGroup(article.Mlfb, ArticleProperties.Values.ArticleGroup.IgnoredInMlfbConverter);
            }           
        }
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // Every device passes the predicate once the base When has succeeded.
        return IterateDevices(d => true);
    }
}
