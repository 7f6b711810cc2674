/*
 * Computes the dimensions of a single row of items: widths are summed, with a missing width
 * counted as zero, while height and depth take the largest item values, starting from null. Input
 * with more than one row yields null and leaves the work to a later pipe.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.Pipeline;
using Siemens.Sizer.Significance.Compare;

namespace Shared.DCLink.DomainServices.Arrangement
{
  public class SingleRowPipe : PipeBase<IEnumerable<IEnumerable<ProductDimensions>>, ProductDimensions>
  {
    protected override ProductDimensions? HandleRequest(IEnumerable<IEnumerable<ProductDimensions>> input, ProductDimensions? prevResult)
    {
      // Several rows are not handled here, and null signals that this pipe has no result.
      if (input.Count() > 1)
        return null;

      return GetArrangementDimensions(input.FirstOrDefault() ?? Array.Empty<ProductDimensions>());
    }

    static ProductDimensions? GetArrangementDimensions(IEnumerable<ProductDimensions>? row)
    {
      double? width = 0;
      double? maxHeight = null;
      double? maxDepth = null;

      // Null items are skipped, so an empty or all-null row ends with a zero width, which becomes
      // null below.
      foreach (var item in row ?? Enumerable.Empty<ProductDimensions>())
      {
        if (item is not null)
        {
          width += item.Width.GetValueOrDefault();

          if (CalculationHelpers.IsGreater(item.Height, maxHeight))
            maxHeight = item.Height;
          if (CalculationHelpers.IsGreater(item.Depth, maxDepth))
            maxDepth = item.Depth;
        }
      }

      if (Compare.Double.IsEqual(width, 0.0))
      {
        width = null;
      }

      return new ProductDimensions(
        width,
        maxHeight,
        maxDepth
      );
    }
  }
}
