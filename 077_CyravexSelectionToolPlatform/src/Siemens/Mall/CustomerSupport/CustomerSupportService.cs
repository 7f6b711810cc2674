/*
 * Customer support backed by the TST cloud API. Relative API paths are resolved with UrlService
 * and called through HttpService. GetSupportAvailableMallRegions blocks on a GET for the list of
 * supported regions. SendEmail serializes the injected solution graph, records a statistics event,
 * and posts the message with the graph as JSON. Any exception is logged, along with its inner
 * exception, and turned into an empty list or false, so callers never see exceptions from these
 * calls.
 */
using Cyravex.Base.Web;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Serialization;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.TstCloud.Business;
using System;
using System.Collections.Generic;
using System.Net.Http.Json;

namespace Cyravex.SelectionTool.Platform.Siemens.Mall.CustomerSupport
{
    public class CustomerSupportService : CustomerSupportServiceBase
    {
        private readonly ICustomerSupportSerializationService _customerSupportSerializationService;
        /// <summary>
        /// Relative paths, turned into full URLs by GetTstCloudUrl.
        /// </summary>
        private const string SendEmailApiUrl = "Api/CustomerSupport/SendMail";
        private const string GetSupportAvailableMallRegionsApiUrl = "Api/CustomerSupport/MallRegions";

        public CustomerSupportService(ICommercialService commercialService,
                                      ISolutionGraph solutionGraph,
                                      IHttpService httpService,
                                      IUrlService urlService,
                                      ITiaFileSerializerFactory tiaFileSerializerFactory,
                                      ICustomerSupportSerializationService customerSupportSerializationService) :
            base(commercialService, solutionGraph, httpService, urlService, tiaFileSerializerFactory)
        {
            _customerSupportSerializationService = customerSupportSerializationService;
        }

        public override IEnumerable<string> GetSupportAvailableMallRegions()
        {
            try
            {
                var url = UrlService.GetTstCloudUrl(GetSupportAvailableMallRegionsApiUrl);
                // GetAwaiter().GetResult() blocks the caller until the request completes, and
                // rethrows the original exception instead of an AggregateException.
                return HttpService.GetAsync<IEnumerable<string>>(url).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                GLog.Error(this, e);
                if (e.InnerException != null)
                {
                    GLog.Error(this, e.InnerException);
                }
            }
            
            // An empty list makes IsSupportAvailable report false, so a failed lookup disables
            // support.
            return new List<string>();
        }

        public override bool SendEmail(string content, ISolutionGraph solutionGraph = null, string webSsoId = null)
        {
            try
            {
                // The request carries the user's text and the XML of the injected SolutionGraph.
                var bodyObject = new SendMailRequest
                                     {
                                         Content = content,
                                         SolutionGraphAsString = CreateSolutionString()
                                     };

                // Statistics are recorded before the post. A click is therefore counted even when
                // the post then fails or returns an error status.
                _customerSupportSerializationService.WriteCustomerSupportStatistics(SolutionGraph);

                // The result is the response's success-status flag. A non-success status returns
                // false without being logged.
                var internalResponseSuccessful = HttpService.Post(UrlService.GetTstCloudUrl(SendEmailApiUrl), JsonContent.Create(bodyObject)).
                                                             IsSuccessStatusCode;

                return internalResponseSuccessful;

            }
            catch (Exception e)
            {
                GLog.Error(this, e);
                if (e.InnerException != null)
                {
                    GLog.Error(this, e.InnerException);
                }
            }
            
            return false;
        }

        /// <summary>
        /// This is the same serialization as in WriteCustomerSupportStatistics, so each SendEmail
        /// serializes the graph twice.
        /// </summary>
        private string CreateSolutionString() => TiaFileSerializerFactory.Construct(SolutionGraph).Serialize().ToString();
    }
}
