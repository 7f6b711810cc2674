using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Provides access to the customer support.
    /// </summary>
    public interface ICustomerSupportService
    {
        /// <summary>
        /// Determines if the customer support is available currently.
        /// </summary>
        /// <returns> The service availability. </returns>
        bool IsSupportAvailable();

        /// <summary>
        /// Sends an email to the customer support. The given SolutionGraph will also be send as XML.
        /// </summary>
        /// <param name="webSsoId"> Optional. Allows to override the sender in the email. </param>
        /// <param name="content"> The email content. </param>
        /// <param name="solutionGraph"> Optional. The SolutionGraph belonging to the request.  </param>
        /// <returns> False if no sender mail can be created or the initialization fails. </returns>
        bool SendEmail(string content, ISolutionGraph solutionGraph = null, string webSsoId = null);

        /// <summary>
        /// Returns a list of mall regions, for which a mall is currently assigned.
        /// </summary>
        IEnumerable<string> GetSupportAvailableMallRegions();
    }
}
