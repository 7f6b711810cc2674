/*
 * Bundles the services and settings that the configuration option view models share. The text
 * provider, solution graph, change tracking, product service and editability flag are fixed at
 * construction. The option type, current device and selected article stay settable, so one
 * instance can follow the user's current selection.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Text;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ConfigurationOptions.ValueObjects
{
    public class ConfigurationOptionsMetaInfo
    {
        public ConfigurationOptionsMetaInfo(ITextProvider<string> textProvider, ISolutionGraph solutionGraph, IChangeTrackingService changeTrackingService, bool areConfigOptionsEditable, IProductService productService)
        {
            TextProvider = textProvider;
            SolutionGraph = solutionGraph;
            ChangeTrackingService = changeTrackingService;
            AreConfigOptionsEditable = areConfigOptionsEditable;
            ProductService = productService;
        }

        public bool AreConfigOptionsEditable { get; }

        public IChangeTrackingService ChangeTrackingService { get; }

        public ConfigurationOptionType ConfigurationOptionType { get; set; }

        public Device? CurrentDevice { get; set; }

        /// <summary>
        /// The option list passes this unchanged to the connection check and to the assign and
        /// remove commands, so null goes through as is.
        /// </summary>
        public Article? SelectedArticle { get; set; }

        public ISolutionGraph SolutionGraph { get; }

        public ITextProvider<string> TextProvider { get; }

        public IProductService ProductService { get; }
    }
}
