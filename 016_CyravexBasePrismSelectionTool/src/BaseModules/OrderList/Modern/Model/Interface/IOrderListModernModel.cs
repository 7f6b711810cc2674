using System.Collections.Generic;

using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface
{
    using Base.Prism.SelectionTool.Plugin.Bootstrapping;
    using Base.Text;
    using Business.SelectionTool.Services;
    using Business.SelectionTool.ProjectTree;
    using Base.Prism.SelectionTool.Plugin;
    using Base.Services.Formatters;
    using Business.SelectionTool.Model.ValueObjects;
    using Shared.FeatureFlag;

    /// <summary>
    /// Gives the order list access to the services it needs and to the configured devices.
    /// </summary>
    public interface IOrderListModernModel
    {
        IDriveTrainService DriveTrainService { get; }

        /// <summary>
        /// Many IDriveTrainService and IProductService methods are actually FeatureService which is executed before delegating to an according service.
        /// This service can be used if you want to access the FeatureService directly.
        /// </summary>
        IFeatureService FeatureService { get; }

        ITextAppComponent LocaleText { get; }

        INavigationObjectFactory NavigationObjectFactory { get; }

        IPluginRepository PluginRepository { get; }

        IMlfbFormatterProvider MlfbFormatterProvider { get; }

        IProductServiceDataSource ProductDataSource { get; }

        IProductService ProductService { get; }

        IProjectTreeSortService ProjectTreeSortService { get; }

        /// <summary>
        /// Lists the devices configured in the current solution.
        /// </summary>
        IEnumerable<Device> GetConfiguredDevices();
        /// <summary>
        /// Tells whether the article with this id belongs to the EEO export.
        /// </summary>
        bool IsEeoArticle(string id);
    }
}
