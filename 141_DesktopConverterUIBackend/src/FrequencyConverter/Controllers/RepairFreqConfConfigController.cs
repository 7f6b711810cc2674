/*
 * Prepares the article-update step for the frequency converter of one axis during configuration
 * repair. CreateUpdateArticleController asks the factory for an update controller. It can switch
 * the primary order number to a successor product found in the system-constraints database.
 * SetUpdatedArticles writes the resulting articles back to the axis's converter.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;

public class RepairFreqConfConfigController : IRepairConfigController
{
    public IDBAdapterForSysConstr DbAdapterForSysConstr { get; }
    public INewUpdateConverterArticleControllerFactory NewUpdateConverterArticleControllerFactory { get; }
    public IAxis Axis { get; }
    /// <summary>
    /// When true and a successor exists, the update controller is created for the successor product
    /// instead of the current order numbers.
    /// </summary>
    public bool UseSuccessorProductInfo { get; set; }

    public RepairFreqConfConfigController(IDBAdapterForSysConstr dbAdapterForSysConstr,
        INewUpdateConverterArticleControllerFactory newUpdateConverterArticleControllerFactory, IAxis axis)
    {
        DbAdapterForSysConstr = dbAdapterForSysConstr;
        NewUpdateConverterArticleControllerFactory = newUpdateConverterArticleControllerFactory;
        Axis = axis;
    }


    public INewUpdateArticleController CreateUpdateArticleController()
    {
        IFrequencyConverter? frequencyConverter = Axis.GetFrequencyConverter();

        // An axis without a frequency converter gets no controller, and the caller receives null.
        if (frequencyConverter is null)
            return null;

        var originalOrderNumber = ((IReadOnlyBaseConverter)frequencyConverter).GetOrderNumbersForConfiguration();
        // The successor lookup by primary order number runs whenever order numbers exist, even
        // when UseSuccessorProductInfo is false.
        var successorProductInfo = originalOrderNumber is not null
            ? DbAdapterForSysConstr.GetSuccessorProduct(originalOrderNumber.PrimaryOrderNumber, string.Empty)
            : null;

        if (UseSuccessorProductInfo && successorProductInfo != null && originalOrderNumber != null)
        {
            // The successor order number takes the primary slot and also fills the third argument,
            // while the original secondary order numbers are kept.
            var usedOrderNumbers = new Siemens.Sizer.ConfigurationEngineInterface.Implementation.OrderNumbers(successorProductInfo.SuccessorOrderNumber,
                originalOrderNumber.SecondaryOrderNumbers, successorProductInfo.SuccessorOrderNumber);

            return NewUpdateConverterArticleControllerFactory.CreateForFreqConv(Axis,
                new ConfigInput4NoInput(), usedOrderNumbers);
        }

        return NewUpdateConverterArticleControllerFactory.CreateForFreqConv(Axis,
            new ConfigInput4NoInput());
    }

    public void SetUpdatedArticles(IReadOnlyList<Shared.Common.DomainModel.Commons.UpdateArticle.UpdatedDeviceArticles> updatedArticles)
    {
        // An empty list leaves the converter untouched, and a missing converter is skipped by the
        // null-conditional call below.
        if (!updatedArticles.Any())
        {
            return;
        }

        Axis.GetFrequencyConverter()?.SetUpdatedArticles(updatedArticles);
    }
}
