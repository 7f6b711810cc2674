/*
 * Bundles eight read-only services under one interface, so a component can receive a single
 * container instead of each dependency separately. Every property has only a getter, so
 * implementations decide how each service instance is created and shared.
 */
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Cyravex.Talnedor.Product.Sidoor.Core.ConfigurationValidation;
using Cyravex.Talnedor.Product.Sidoor.Data;

namespace Cyravex.Talnedor.Product.Sidoor.Core
{
    internal interface IServiceContainer
    {
        IAccessoryTypeService AccessoryTypeService { get; }
        IDeviceSelector DeviceSelector { get; }
        ITextProvider<string> TextProvider { get; }
        IProductService ProductService { get; }
        IStateMachineClientBusiness BusinessStateMachineClient { get; }
        ISidoorValidator Validator { get; }
        IProductData ProductData { get; }
        ISolutionGraph SolutionGraph { get; }
    }
}
