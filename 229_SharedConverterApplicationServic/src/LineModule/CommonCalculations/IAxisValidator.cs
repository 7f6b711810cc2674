/*
 * Declares axis validation against combi product data. The two overloads differ only in the input
 * type, one of them taking the input for details. Both return an AxisValidationResult and accept a
 * cancellation token.
 */
using System.Threading;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.LineModule.Combi.Common;
using Shared.Converter.DomainModel.LineModule.ProductData.Combi;

namespace Shared.Converter.ApplicationServices.LineModule.CommonCalculations;

public interface IAxisValidator
{
    AxisValidationResult GetAxisValidationResult(CombiProductData combiProductData, AxisValidationInputForDetails input, CancellationToken cancelToken);

    AxisValidationResult GetAxisValidationResult(CombiProductData combiProductData, AxisValidationInput input, CancellationToken cancelToken);
}
