// Axis validation service of the line modules (missing piece, written from its broker 134 AxisValidationBroker and its print twin SS_GetAxisValidationForPrint): checks each axis of a combi's slots.
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.LineModule.CommonCalculations;
using Shared.Converter.DomainModel.LineModule.ProductData.Combi;

namespace Shared.Converter.ApplicationServices.LineModule.VS_AxisValidation;

public class VS_AxisValidation : ServiceBase<AxisValidationInput, AxisValidationResult>, IVS_AxisValidation
{
    private const int MaxRequestTableSize = 25;

    private readonly IAxisValidator _axisValidator;

    public VS_AxisValidation(IServiceInfrastructure serviceInfrastructure, IAxisValidator axisValidator)
        : base(serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
    {
        _axisValidator = axisValidator;
    }

    protected override AxisValidationResult JobFunction(AxisValidationInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        // Only a combi line module has axes in its slots; any other input has nothing to check.
        if (input?.LineModuleData == null || string.IsNullOrWhiteSpace(input.OrderNumber)
            || !input.LineModuleData.TryGetProductData(input.OrderNumber, out var productData)
            || productData is not CombiProductData combiProductData)
        {
            return AxisValidationResult.Empty;
        }

        return _axisValidator.GetAxisValidationResult(combiProductData, input, cancelToken);
    }
}
