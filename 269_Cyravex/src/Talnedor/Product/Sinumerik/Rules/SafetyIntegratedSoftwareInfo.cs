using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Talnedor.Product.Sinumerik.Core.Helper;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Data;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules
{
    /// <summary>
    /// Represents information about the available safety integrated software versions on a device.
    /// </summary>
    internal class SafetyIntegratedSoftwareInfo : ISafetyIntegratedSoftwareInfo
    {
        /// <summary>
        /// The device on which the safety integrated software will be installed.
        /// </summary>
        private readonly Device _device;

        /// <summary>
        /// Retrieves data that cannot be retrieved over ArticleDataService but is needed for the selection.
        /// </summary>
        private readonly ISinumerikOneDataProvider _dataProvider;

        /// <summary>
        /// Current graph.
        /// </summary>
        private readonly ISolutionGraph _graph;

        /// <summary>
        /// Initializes a new instance of the <see cref="SafetyIntegratedSoftwareInfo"/> class.
        /// </summary>
        /// <param name="device">The device on which the software will be installed.</param>
        /// <param name="dataProvider">Provides for data retrieval.</param>
        /// <param name="graph">The graph of the selected device.</param>
        public SafetyIntegratedSoftwareInfo(Device device, ISinumerikOneDataProvider dataProvider, ISolutionGraph graph)
        {
            _device = device;
            _dataProvider = dataProvider;
            _graph = graph;

            // Both infos are built once here, so later changes to the graph or the selected
            // articles are not reflected until a new instance is created.
            AxesAndSpindleSoftware = new SoftwareInfo(GetCompatibleSiAxesSpindleSoftware(), GetPriceCompatibleSiAxesSpindleSoftware(), GetSiAxesSoftwareCount());
            // Quantity is 0 when no multi-axis software article is selected under the device's
            // software container.
            MultipleAxesAndSpindleSoftware = new SoftwareInfo(GetCompatibleMultiSiAxesSpindleSoftware(), GetPriceCompatibleMultiSiAxesSpindleSoftware(), GetSelectedMultiAxesSoftware()?.ProposedOrderQuantity ?? 0);
        }

        /// <summary>
        /// Gets the safety integrated software for safety integrated axes or spindles.
        /// </summary>
        public SoftwareInfo AxesAndSpindleSoftware { get; set; }

        /// <summary>
        /// Gets the safety integrated software for multiple safety integrated axes or spindles.
        /// </summary>
        public SoftwareInfo MultipleAxesAndSpindleSoftware { get; set; }

        /// <summary>
        /// Gets the safety integrated software for the safety integrated axes or spindles available on the device.
        /// </summary>
        /// <returns>The safety integrated software for axes or spindles.</returns>
        private string GetCompatibleSiAxesSpindleSoftware()
        {
            var deviceSoftware = GetCncSoftware();
            return _dataProvider.GetCompatibleSiAxesSpindleSoftware(deviceSoftware);
        }

        /// <summary>
        /// Gets the price of the safety integrated software for the safety integrated axes or spindles available on the device.
        /// </summary>
        /// <returns>The safety integrated software price for axes or spindles.</returns>
        private decimal? GetPriceCompatibleSiAxesSpindleSoftware()
        {
            var deviceSoftware = GetCncSoftware();
            return _dataProvider.GetPriceCompatibleSiAxesSpindleSoftware(deviceSoftware);
        }

        /// <summary>
        /// Gets the safety integrated software count for the safety integrated feedbacks available on one device.
        /// </summary>
        /// <returns>The count of safety integrated software for feedbacks.</returns>
        private int GetSiAxesSoftwareCount()
        {
            // The quantity is summed over every matching article in the device's graph, so the
            // same licence placed twice counts twice. With no CNC software found, the filter gets
            // an empty string and the result depends on what the data provider returns for it.
            return _device.GetArticlesAll<Article>(_graph).Where(a => a.Mlfb == _dataProvider.GetCncSoftwareFilter(GetCncSoftware()).SafetyIntegratedAxisSpindleSoftwareMlfb).Sum(a => a.ProposedOrderQuantity);
        }

        /// <summary>
        /// Gets the safety integrated software for multiple safety integrated axes or spindles.
        /// </summary>
        /// <returns>The safety integrated software for multiple axes or spindles.</returns>
        private string GetCompatibleMultiSiAxesSpindleSoftware()
        {
            var deviceSoftware = GetCncSoftware();
            return _dataProvider.GetCompatibleMultiSiAxesSpindleSoftware(deviceSoftware);
        }

        /// <summary>
        /// Gets the price of the safety integrated software for multiple safety integrated axes or spindles.
        /// </summary>
        /// <returns>The price of the safety integrated software for multiple axes or spindles.</returns>
        private decimal? GetPriceCompatibleMultiSiAxesSpindleSoftware()
        {
            var deviceSoftware = GetCncSoftware();
            return _dataProvider.GetPriceCompatibleMultiSiAxesSpindleSoftware(deviceSoftware);
        }

        /// <summary>
        /// Returns the article representing the safety integrated software for multiple axes or spindles.
        /// </summary>
        /// <returns>The safety integrated software for multiple axes or spindles.</returns>
        private Article GetSelectedMultiAxesSoftware()
        {
            var deviceSoftware = GetCncSoftware();
            var compatibleMultiSoftware = _dataProvider.GetCompatibleMultiSiAxesSpindleSoftware(deviceSoftware);
            // Only the first article whose Mlfb matches is used; any further matches are ignored
            // when the quantity is read.
            return GetSelectedSoftware().ToList().FirstOrDefault(x => x.Mlfb == compatibleMultiSoftware);
        }

        /// <summary>
        /// Gets the article representing the CNC software on a device.
        /// </summary>
        /// <returns>The CNC software article on a device.</returns>
        private string GetCncSoftware()
        {
            var sinumerikOneMotionControl = ArticleContainerHelper.GetContainer(_graph, _device, "CncSoftware");
            if (sinumerikOneMotionControl == null)
            {
                // An empty string stands for "no CNC software found" and is passed on to every
                // data provider lookup.
                return "";
            }

            // The software is identified only when the container holds exactly one article; zero
            // or several articles give the same empty result as a missing container.
            var children = _graph.GetDirectChildren<Article>(sinumerikOneMotionControl).ToList();
            return children.Count == 1 ? children[0].Mlfb : "";
        }

        /// <summary>
        /// Looks only at direct children of the device, so software articles nested deeper are not
        /// seen. Returns an empty sequence when there is no container of type "Software".
        /// </summary>
        private IEnumerable<Article> GetSelectedSoftware()
        {
            var softwareContainer = _graph.GetDirectChildren<ArticleContainer>(_device).FirstOrDefault(c => c.ContainerType == "Software");
            // The sequence is not materialised here; callers that need a stable snapshot convert
            // it to a list.
            return softwareContainer != null ? _graph.GetDirectChildren<Article>(softwareContainer) : Array.Empty<Article>();
        }
    }
}
