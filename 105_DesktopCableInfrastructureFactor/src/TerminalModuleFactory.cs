using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices.CableDomainServicesInterfaceImplementation;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Cable.Infrastructure.Factories
{
    /// <summary>
    /// Provides terminal modules for axes and extends the capabilities of the CE domain service interface implementation.
    /// </summary>
    public class TerminalModuleFactory : ITerminalModuleForControlUnit
    {
        private readonly IReadOnlyProject _project;

        /// <summary>
        /// Initializes a new instance of the <see cref="TerminalModuleFactory"/> class.
        /// </summary>
        /// <param name="project">The read-only project adapter instance.</param>
        public TerminalModuleFactory(IReadOnlyProject project)
        {
            _project = project ?? throw new ArgumentNullException(nameof(project));
        }

        /// <summary>
        /// Get the terminal modules for a collection of axes.
        /// </summary>
        /// <param name="axisIds">IDs of the axes.</param>
        /// <returns>Collection of terminal modules of the axes.</returns>
        public IEnumerable<TerminalModule> GetTerminalModules(IEnumerable<string> axisIds)
        {
            if (axisIds == null)
                throw new ArgumentNullException(nameof(axisIds));

            var terminalModuleTypes = new List<TerminalModule>();
            foreach (string axisId in axisIds)
            {
                // The axis returned by the project is passed on unchecked; a null axis gives no
                // module.
                var terminalModuleFor24V = CreateTerminalModuleFor24V(_project.GetAxis(axisId));
                if (terminalModuleFor24V != null)
                {
                    terminalModuleTypes.Add(terminalModuleFor24V.TerminalModuleType);
                }
            }

            return terminalModuleTypes;
        }

        /// <summary>
        /// Creates the terminal module for the 24V supply of a axis.
        /// </summary>
        /// <remarks> For now, the terminal module is only available for terminal board SMC20 but not for LD. So it must exist as extended function here.</remarks>
        /// <param name="axis">axis</param>
        /// <returns>terminal module for 24V</returns>
        internal static TerminalModuleFor24V? CreateTerminalModuleFor24V(IReadOnlyAxis axis)
        {
            if (axis == null) return null;

            IReadOnlyCable cable = axis.GetCable();
            if (cable == null) return null;

            // A module exists only when a temperature connection selection is stored and its type
            // is TerminalBoard.
            if (cable.IsTemperatureConnectionSelectionStored() && cable.GetTemperatureConnectionType() == SignalConnectionType.SIG_TEMPERATURE_TM120)
            {
                // Only the first article placed at the terminal board is used; without one no
                // module is created.
                CableArticleInformation? article = cable.GetTemperatureConnectionArticles().FirstOrDefault(x => x.ArticleAtConnectionType == ArticleAtConnectionType.SensorModule);
                if (article == null) return null;
                // The module carries the temperature article container id, the terminal board
                // name, the axis name and the article order number.
                return new TerminalModuleFor24V(cable.GetTemperatureArticleContainerId(),
                    SignalConnectionType.SIG_TEMPERATURE_TM120.GetSmxName(), axis.Name, article!.OrderNumber, TerminalModule.TM120);
            }

            return null;
        }
    }
}
