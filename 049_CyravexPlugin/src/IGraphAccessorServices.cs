/*
 * Bundles the product, graph, locale, settings and device factory services that each
 * IGraphAccessorFactory method takes to build read-only or writable accessors.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Plugin;

internal interface IGraphAccessorServices
{
    IProductService ProductService { get; }   
    ISolutionGraph SolutionGraph { get; }
    ILocaleAppComponent LocaleAppComponent { get; }
    IAppSettings AppSettings { get; }
    IDeviceFactoryService DeviceFactoryService { get; }
}
