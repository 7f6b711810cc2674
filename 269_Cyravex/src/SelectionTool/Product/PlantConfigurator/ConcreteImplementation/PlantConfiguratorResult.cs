/*
 * Extends the shared configurator result base with a settable sequence of overview rows for plant
 * configurations.
 */
using System.Collections.Generic;

using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation
{
    public class PlantConfiguratorResult : ConfiguratorResultBase
    {
        /// <summary>
        /// Nothing here initializes it, so it stays null until assigned.
        /// </summary>
        public IEnumerable<OverviewRow> OverviewRows { get; set; }
    }
}
