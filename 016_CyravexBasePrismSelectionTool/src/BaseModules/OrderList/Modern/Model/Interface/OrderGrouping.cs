/*
 * Adapts one Identifiable container for the order list: what text to show, what kind of container
 * it is, which device carries its status and whether it is an order. Every type question goes
 * through IsOfType, a runtime type test on Container. Drive-train devices are redirected to their
 * drive train's real device for both status and device lookup.
 */
using System;
using System.ComponentModel;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

using Cyravex.Text;
using Cyravex.ServiceLocation;
using Cyravex.Graph;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Base.Locale;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface
{
  public class OrderGrouping
  {
    public OrderGrouping(Identifiable container)
    {
      Container = container;
    }

    public Identifiable Container { get; }

    public string ContainerName => Container.Name;

    public string ContainerText
    {
      get
      {
        // Services are fetched from the global ServiceLocator on every read, so the locator must
        // be set up before this property is used.
        var textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
        var productService = ServiceLocator.Current.GetInstance<IProductService>();
        var culture = ServiceLocator.Current.GetInstance<ILocaleAppComponent>().CurrentCulture;

        // Devices show short product text for their DeviceTypeId. Article containers use the
        // plugin data source only when a plugin owns them, and otherwise the text provider keyed
        // by ContainerType. Anything else shows its Name.
        if (Container is Device device)
        {
          return productService.GetTextShort(device.DeviceTypeId, culture);
        }

        if (Container is ArticleContainer container)
        {
          var pluginService = ServiceLocator.Current.GetInstance<IPluginRepository>();
          var dataSource = ServiceLocator.Current.GetInstance<IProductServiceDataSource>();

          return pluginService.IsPluginArticleContainer(container) ? dataSource.GetArticleContainterText(container, culture) : textProvider.GetText(container.ContainerType);
        } 
        
        return Container.Name;
      }
    }

    internal string ArticleContainerType =>
        this.IsOfType<ArticleContainer>() ? ((ArticleContainer)Container).ContainerType : string.Empty;

    internal bool CanContainArticles => this.IsOfType<Device>() || this.IsOfType<ArticleContainer>();
    internal string ContainerType => Container.Type;
    internal string Id => Container.Id;
    internal string Mlfb => this.IsOfType<Article>() ? ((Article)Container).Mlfb : string.Empty;
    internal string Name => Container.Name;

    private Device RealDevice => this.IsOfType<DriveTrainDevice>() ? this.GetTypedContainer<DriveTrainDevice>().DriveTrain.RealDevice : null;

    public Identifiable StatusContainer
    {
      get
      {
        if (!(Container is DriveTrainDevice driveTrainDevice))
        {
          return Container; 
        }

        return driveTrainDevice.DriveTrain.RealDevice;
      }
    }

    /// <summary>
    /// A drive-train device yields its drive train's real device. If that is null, or Container is
    /// not a drive-train device, Container is cast to Device, which gives null for non-devices.
    /// </summary>
    internal Device GetDevice() => RealDevice ?? this.GetTypedContainer<Device>();

    internal T GetTypedContainer<T>() where T : Identifiable => Container as T;
    internal bool HasValidType() => this.IsOfType<ArticleContainer>() || this.IsOfType<Project>() || this.IsOfType<Device>();
    internal bool IsOfType<T>() => Container is T;
    /// <summary>
    /// Containers that are neither a Device nor an ArticleContainer are never orders.
    /// </summary>
    internal bool IsOrder() => 
      this.IsOfType<Device>() ? this.GetTypedContainer<Device>().IsOrder : 
      this.IsOfType<ArticleContainer>() && this.GetTypedContainer<ArticleContainer>().IsOrder;
  }
}
