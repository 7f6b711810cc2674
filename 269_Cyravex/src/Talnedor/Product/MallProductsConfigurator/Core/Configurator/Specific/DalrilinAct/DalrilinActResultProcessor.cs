using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Result;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.DalrilinAct;

/// <summary>
/// Passes the extracted MLFBs and save data to the command that creates or updates the DALRILIN ACT
/// articles on the device.
/// </summary>
internal class DalrilinActResultProcessor : ListResultProcessor
{
    protected override void Process(DtConfigurationResultArgument resultData, Device forDevice)
    {
        var command = new CreateOrUpdateDalrilinActArticleCommand
        {
            CurrentDevice = forDevice,
            ExtractedMlfbs = resultData.ExtractedMlfbs,
            ExtractedSaveData = resultData.ExtractedSaveData,
            IsCompleted = true
        };
        command.Execute(null);
    }
}
