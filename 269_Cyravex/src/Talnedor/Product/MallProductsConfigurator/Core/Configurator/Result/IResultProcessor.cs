/*
 * Declares a processor that turns a raw result string for a given Device into a
 * DtConfigurationResultArgument.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Result
{
    internal interface IResultProcessor
    {
        DtConfigurationResultArgument ProcessResult(string result, Device forDevice);
    }
}
