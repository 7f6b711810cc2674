using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Service class provides methods to load all dalrilin certified starters from data source.
    /// </summary>
    public interface IDalrilinCertifiedArticleXmlService
    {
        /// <summary>
        /// Get the all current certified IEC starters.
        /// </summary>
        /// <returns>List of informations about each single certified starter.</returns>
        IList<DalrilinIecCertifiedStarter> GetDalrilinIecCertifiedStarters();

        /// <summary>
        /// Get the all current certified UL starters.
        /// </summary>
        /// <returns>List of informations about each single certified starter.</returns>
        IList<DalrilinUlCertifiedStarter> GetDalrilinUlCertifiedStarters();
    }
}
