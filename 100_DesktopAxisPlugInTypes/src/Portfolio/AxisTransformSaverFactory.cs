/*
 * Builds an AxisTransformSaver for a given list of transform results. It passes along the project
 * and graph change dispatcher it was constructed with, so callers only supply the results.
 */
using System.Collections.Generic;
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Plugin.Mediator;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Axis.PlugIn.Types.Portfolio
{
    public sealed class AxisTransformSaverFactory : IAxisTransformSaverFactory
    {
        private readonly IProject _project;
        private readonly IGraphChangeDispatcher _graphChangeDispatcher;

        public AxisTransformSaverFactory(IProject project, IGraphChangeDispatcher graphChangeDispatcher)
        {
            _project = project;
            _graphChangeDispatcher = graphChangeDispatcher;
        }

        /// <summary>
        /// A new saver per call keeps each batch's DC link grouping separate from other batches.
        /// </summary>
        public IAxisTransformSaver Create(IReadOnlyList<AxisTransformResult> axisTransformResults)
        {
            return new AxisTransformSaver(_project, _graphChangeDispatcher, axisTransformResults);
        }
    }
}
