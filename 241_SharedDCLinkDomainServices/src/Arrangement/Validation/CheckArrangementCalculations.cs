/*
 * Checks an arrangement's overall size against its limits. Item dimensions, grouped by row, go
 * through a pipeline of SingleRowPipe and MultiRowPipe to get one bounding box, and its width,
 * height and depth are each compared with the matching limit. The outcome is stored as a
 * DimensionValidationResult on the incoming result, which is then returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.DCLink.DomainModel.Arrangement;
using Siemens.Sizer.Significance.Compare;

namespace Shared.DCLink.DomainServices.Arrangement.Validation
{
  public class CheckArrangementCalculations : PipeBase<ArrangementValidationPipeInput, ArrangementValidationPipeResult>
  {
    protected override ArrangementValidationPipeResult? HandleRequest(ArrangementValidationPipeInput? input, ArrangementValidationPipeResult? prevResult)
    {
      // Without limits there is nothing to compare, so the earlier result is returned untouched.
      if (input is null || input.Limits is null)
      {
        return prevResult;
      }

      // SingleRowPipe yields null for more than one row, and MultiRowPipe computes only when it
      // gets no earlier result.
      var boundingBoxResult = new Pipeline<IEnumerable<IEnumerable<ProductDimensions>>, ProductDimensions>()
        .SetInitialForResult(new ProductDimensions())
        .Pipes(new SingleRowPipe(), new MultiRowPipe())
        .GetResultFor(input.Items.Select(
          row => row.Select(item => item.Dimensions))
        );

      prevResult!.DimensionValidationResult = new DimensionValidationResult(boundingBoxResult,
          widthValid: ValidateDimension(input.Limits.Width, boundingBoxResult.Width),
          heightValid: ValidateDimension(input.Limits.Height, boundingBoxResult.Height),
          depthValid: ValidateDimension(input.Limits.Depth, boundingBoxResult.Depth)
          );

      return prevResult;
    }

    /// <summary>
    /// Unknown when either value is missing or the limit fails IsParameterValid; otherwise Ok when
    /// the limit is at least the actual value, so a limit of 2.0 with a box of 2.0 is Ok and a box
    /// of 2.1 is Error.
    /// </summary>
    static ValidationResult ValidateDimension(double? limit, double? actual)
    {
      if (!limit.HasValue || !actual.HasValue || !CalculationHelpers.IsParameterValid(limit))
      {
        return ValidationResult.Unknown;
      }

      return Compare.Double.IsGreaterOrEqual((double)limit, (double)actual) ? ValidationResult.Ok : ValidationResult.Error;
    }
  }
}
