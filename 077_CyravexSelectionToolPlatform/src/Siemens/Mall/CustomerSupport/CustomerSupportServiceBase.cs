/*
 * Holds the dependencies shared by customer support implementations and decides whether support is
 * offered. IsSupportAvailable needs three things: a mall sign-in, the user's mall region in the
 * list returned by GetSupportAvailableMallRegions, and a current solution in the graph. Subclasses
 * provide the region lookup and the sending.
 */
using Cyravex.Base.Web;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Serialization;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.Siemens.Mall.CustomerSupport
{
    public abstract class CustomerSupportServiceBase : ICustomerSupportService
    {
        protected ICommercialService CommercialService { get; }
        protected ISolutionGraph SolutionGraph { get; }
        protected IHttpService HttpService { get; }
        protected IUrlService UrlService { get; }
        protected ITiaFileSerializerFactory TiaFileSerializerFactory { get; }

        protected CustomerSupportServiceBase(ICommercialService commercialService,
                                             ISolutionGraph solutionGraph,
                                             IHttpService httpService,
                                             IUrlService urlService,
                                             ITiaFileSerializerFactory tiaFileSerializerFactory)
        {
            CommercialService = commercialService;
            SolutionGraph = solutionGraph;
            HttpService = httpService;
            UrlService = urlService;
            TiaFileSerializerFactory = tiaFileSerializerFactory;
        }

        /// <summary>
        /// The checks short-circuit in order. The region lookup, which is a network call in
        /// CustomerSupportService, only runs for signed-in users.
        /// </summary>
        public virtual bool IsSupportAvailable()
        {
            if (!CommercialService.IsSignedInToMall())
            {
                return false;
            }
            // Uses Enumerable.Contains with default string equality, so the region must match
            // exactly, case included.
            if (!GetSupportAvailableMallRegions().Contains(CommercialService.GetMallRegion()))
            {
                return false;
            }
            // Support is only offered when a solution exists to send along.
            return SolutionGraph.GetSolution() != null;
        }

        public abstract IEnumerable<string> GetSupportAvailableMallRegions();

        public abstract bool SendEmail(string content, ISolutionGraph solutionGraph, string webSsoId);
    }
}
