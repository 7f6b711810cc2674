/*
 * Core contract of the DcUps configurator. It exposes property grid objects and raises
 * OnPropertyGridItemChanged. It takes requirements and string pairs as input, yields
 * DcUpsConfigurationItem results for the current state, and turns a chosen ConfigurationType into
 * a ConfiguratorResult.
 */
using System;
using System.Collections.Generic;
using Cyravex.Windows.Controls.PropertyGrid;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PropertyGridItems;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.Core.Compare;
namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core
{
    public interface IDcUpsCore
    {
        IReadOnlyList<PropertyGridItemNotificationObject> PropertyNotificationObjects { get; }

        event EventHandler<PropertyGridItemChangedEventArgs> OnPropertyGridItemChanged;

        void ApplyPropertyRequirements(IReadOnlyList<PropertyGridItemNotificationObject> properties);

        void TakeValuesFrom(IEnumerable<(string item1, string item2)> tuples);

        void WriteChangingValuesToDeviceOnPropertyChanged();

        IEnumerable<DcUpsConfigurationItem> ResultsForCurrentState();

        void Reset();

        /// <summary>
        /// Returns the ConfiguratorResult type that WriteResultToDevice accepts, so the two can be
        /// called in that order.
        /// </summary>
        ConfiguratorResult CreateResult(ConfigurationType selectedConfigurationType);

        void WriteResultToDevice(ConfiguratorResult result);

        ConfigurationType PreviousSelectedConfigurationType();

        ArticleInstanceCompareMetaInfos MetaInfosFor(IList<DcUpsConfigurationItem> itemGroups, bool includeTechnicalValues = true);

        DcUpsConfigurationItem GetConfigurationItem(ISolutionGraph solutionGraph);
    }
}
