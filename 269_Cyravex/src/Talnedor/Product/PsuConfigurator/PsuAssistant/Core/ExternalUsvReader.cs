/*
 * Reads a UPS article selection from a configuration text. The constructor extracts one ns1:config
 * XML block and deserializes it, and GetArticle later turns its instances into an article. The
 * first instance becomes the main article and the later ones become its accessories, with each
 * order number formatted through Mlfbs. The deserialized config is the only state and is set once
 * in the constructor.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core
{
    public class ExternalUsvReader: IExternalUsvReader
    {
        /// <summary>
        /// Stays null unless the text held exactly one config block.
        /// </summary>
        private config _config;

        public ExternalUsvReader(string configuration)
        {
            InterpretConfiguration(configuration);
        }

        private UpsArticle CreateArticle(configInstance instance)
        {
            var articleNumber = GetFormattedArticleNumber(instance.mlfb?.ordernumber);
            if (string.IsNullOrEmpty(articleNumber))
                return null;

            // A missing mlfb gives a count of 0 rather than failing.
            return new UpsArticle { ArticleNumber = articleNumber, Count = instance.mlfb?.quantity ?? 0 };
        }

        private IEnumerable<IUpsArticle> CreateArticles(IEnumerable<configInstance> instances)
        {
            return instances.Select(CreateArticle).Where(article => article != null);
        }

        private config Deserialize(string xmlString)
        {
            using (var sr = new StringReader(xmlString))
            using (var xmlReader = XmlReader.Create(sr))
            {
                var xmlSerializer = new XmlSerializer(typeof(config));
                // The as cast gives null instead of throwing when the result is not a config.
                return xmlSerializer.Deserialize(xmlReader) as config;
            }
        }

        private string GetFormattedArticleNumber(string unformattedMlfb)
        {
            return Mlfbs.FormatMlfbForTst(unformattedMlfb);
        }

        private static MatchCollection GetXmlMatches(string configuration)
        {
            // The search runs from the end of the text backwards, and each ns1:config element
            // yields one match.
            return Regex.Matches(configuration, @"<ns1:config[\s\S]*?</ns1:config>", RegexOptions.RightToLeft);
        }

        private void InterpretConfiguration(string configuration)
        {
            var xmlMatches = GetXmlMatches(configuration);

            // With zero or several blocks, _config stays null, so GetArticle returns null.
            if (1 != xmlMatches.Count)
                return;

            _config = Deserialize(xmlMatches[0].Value);
        }

        public IUpsArticle GetArticle()
        {
            // Only a config with status "complete" and at least one instance produces an article.
            if (_config == null || !_config.instance.Any() || "complete" != _config.status)
                return null;

            // If the first instance has no usable order number, no article is returned at all,
            // even when later instances have one.
            var upsArticle = CreateArticle(_config.instance[0]);
            if (upsArticle == null) 
                return null;

            // Accessories are built lazily on enumeration, and an instance without a usable order
            // number is skipped.
            upsArticle.Accessories = CreateArticles(_config.instance.Skip(1));

            return upsArticle;
        }
    }
}
