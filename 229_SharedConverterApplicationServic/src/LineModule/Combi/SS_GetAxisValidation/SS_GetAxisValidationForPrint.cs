using System.Threading;
using Siemens.Sizer.Significance;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.LineModule.CommonCalculations;
using Shared.Converter.DomainModel.LineModule.ProductData.Combi;

namespace Shared.Converter.ApplicationServices.LineModule.Combi.SS_GetAxisValidation;

/// <summary>
///     This service is only used for the print function.
/// </summary>
public class SS_GetAxisValidationForPrint : ServiceBase<AxisValidationInput, AxisValidationResult>, ISS_GetAxisValidationForPrint
{
    /// <summary>
    ///     in one calculation run between 100 and 1000 services are queued
    ///     table size = 10 was tested with several calculations and worked best in that job queue
    /// </summary>
    private const int MaxRequestTableSize = 10;

    /// <summary>
    /// Jobs run at high priority with a request table size of 10.
    /// </summary>
    public SS_GetAxisValidationForPrint(IServiceInfrastructure serviceInfrastructure, IAxisValidator axisValidator ) : base(serviceInfrastructure, TaskPriority.High, MaxRequestTableSize)
    {
        _axisValidator = axisValidator;
    }

    /// <summary>
    ///     Don't call other services in this function! see
    ///     ServiceBase.JobFunction
    /// </summary>
    protected override AxisValidationResult JobFunction(AxisValidationInput input
                                                        , CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        // Any missing input, product data the order number cannot resolve, or product that is not
        // a combi gives AxisValidationResult.Empty instead of an exception.
        if (!CheckInputParameters(input))
        {
            return AxisValidationResult.Empty;
        }

        if (!input.LineModuleData.TryGetProductData(input.OrderNumber, out var productData))
        {
            return AxisValidationResult.Empty;
        }

        // Axis validation only has meaning for combined units, so other line module types are
        // rejected here.
        if (productData is not CombiProductData combiProductData)
        {
            return AxisValidationResult.Empty;
        }

        return _axisValidator.GetAxisValidationResult(combiProductData, input, cancelToken);
    }

    private static bool CheckInputParameters(AxisValidationInput input)
    {
        return input != null
               && !string.IsNullOrWhiteSpace(input.OrderNumber)
               && null != input.LineModuleData;
    }

    private readonly IAxisValidator _axisValidator;
}
