using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections.Generic;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Interface of the dalrilin certified starter service
    /// </summary>
    /// <typeparam name="TStarter">StarterType</typeparam>
    /// <typeparam name="TArticle">ArticleType</typeparam>
    public interface IDalrilinCertifiedStarterService<TStarter, TArticle>
        where TStarter : DalrilinCertifiedStarter<TArticle>
        where TArticle : DalrilinCertifiedArticle
    {
        /// <summary>
        /// Filter starters.
        /// </summary>
        /// <param name="filterQuery"></param>
        /// <param name="filteredStarters"></param>
        /// <returns></returns>
        IList<TStarter> Filter(List<KeyValuePair<string, object>> filterQuery, IList<TStarter> filteredStarters = null);

        /// <summary>
        /// Gets all certified starters.
        /// </summary>
        /// <returns></returns>
        IList<TStarter> GetDalrilinCertifiedStarters();

        /// <summary>
        /// Cleans page cache so next call will reload starters from database.
        /// </summary>
        void RemoveCachedArticles();
    }
}
