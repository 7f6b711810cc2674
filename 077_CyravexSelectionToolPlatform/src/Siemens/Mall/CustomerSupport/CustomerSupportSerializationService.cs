/*
 * Converts between a solution graph and its TIA-file XML text for customer support.
 * WriteCustomerSupportStatistics serializes a graph and records it, along with the current culture
 * name, as a customer-support-click statistics event. SerializeSolutionGraph goes the other way:
 * it parses XML text and deserializes it into a graph. It reports success as a bool instead of
 * throwing.
 */
using static Cyravex.Business.GlobalConstants;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Cyravex.Business.SelectionTool.Serialization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;

namespace Cyravex.SelectionTool.Platform.Siemens.Mall.CustomerSupport
{
    public class CustomerSupportSerializationService : ICustomerSupportSerializationService
    {
        private readonly ITiaFileSerializerFactory _tiaFileSerializerFactory;
        private readonly IStatisticsService _statisticsService;
        private readonly ILocaleAppComponent _localeAppComponent;

        public CustomerSupportSerializationService(ITiaFileSerializerFactory tiaFileSerializerFactory,
                                                   IStatisticsService statisticsService,
                                                   ILocaleAppComponent localeAppComponent)
        {
            _tiaFileSerializerFactory = tiaFileSerializerFactory;
            _statisticsService = statisticsService;
            _localeAppComponent = localeAppComponent;
        }
        
        public void WriteCustomerSupportStatistics(ISolutionGraph solutionGraph)
        {
            // The factory overload that takes a graph gives a serializer bound to it. Its output
            // is turned into text for the statistics payload.
            var serializedSolutionGraph = _tiaFileSerializerFactory
                                          .Construct(solutionGraph)
                                          .Serialize()
                                          .ToString();

            // The payload holds one entry, keyed "SolutionGraph", whose value is the full
            // serialized graph. It is tagged with the name of the current UI culture.
            _statisticsService.RecordAsync(StatisticsEventIds.CustomerSupportClicks,
                                           new Dictionary<string, string>
                                           {
                                               {"SolutionGraph", serializedSolutionGraph}
                                           },
                                           _localeAppComponent.CurrentCulture.Name);
        }

        /// <summary>
        /// Returns true only when parsing and deserializing both succeed and produce a non-null
        /// graph. If the serializer yields null, the out value is null and the result is false. If
        /// any exception occurs, the out value is a new empty SolutionGraph.
        /// </summary>
        public bool SerializeSolutionGraph(string solutionGraphAsString,  out ISolutionGraph solutionGraph)
        {
            try
            {
                // Malformed, empty or null text throws here and is handled by the catch below.
                var solutionGraphAsXml = XElement.Parse(solutionGraphAsString);

                // The overload with no arguments gives a serializer whose SolutionGraph is filled
                // in by Deserialize.
                var serializer = _tiaFileSerializerFactory.Construct();
                serializer.Deserialize(solutionGraphAsXml);
                solutionGraph = serializer.SolutionGraph;
                if (solutionGraph == null)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                // An out parameter must be assigned on every path, so failures still hand back an
                // empty graph.
                solutionGraph = new SolutionGraph();
                return false;
            }

            return true;
        }
    }
}
