/*
 * Satisfies the article-search interface by passing each regular expression straight to the
 * technical data provider given at construction, adding no filtering, caching or null handling of
 * its own.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product;
using System.Collections.Generic;
using System.Text.RegularExpressions;
namespace Siemens.Dalrilin.CPD.Common.Services
{
    public class TstMlfbProvider : IMlfbProvider
    {
        ITechnicalDataProvider m_TechnicalDataProvider;
        public TstMlfbProvider(ITechnicalDataProvider technicalDataProvider)
        {
            m_TechnicalDataProvider = technicalDataProvider;
        }
        public IEnumerable<ArticleNumber> FindArticles(Regex searchPattern)
        {
           return m_TechnicalDataProvider.FindArticles(searchPattern);
        }
    }
}
