/*
 * Computes the bounding box of items laid out in several rows: depth is the deepest item overall,
 * width is the widest row, and height stacks the tallest item of each row. With more than one row,
 * ClearanceBetweenRows is added to the height for each gap and a fixed 0.086 to the width. The
 * pipe computes only when it gets no earlier result; otherwise that result passes through
 * unchanged.
 */
using System.Collections.Generic;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.Common.DomainModel.Commons;

namespace Shared.DCLink.DomainServices.Arrangement
{
  public class MultiRowPipe : PipeBase<IEnumerable<IEnumerable<ProductDimensions>>, ProductDimensions>
  {
    public const double ClearanceBetweenRows = 0.16;

    protected override ProductDimensions HandleRequest(IEnumerable<IEnumerable<ProductDimensions>>? input, ProductDimensions? prevResult)
    {
      // A non-null result from an earlier pipe wins and the bounding box is not recomputed.
      if (prevResult != null) return prevResult;

      return CalculateBoundingBox(input!);
    }

    static ProductDimensions CalculateBoundingBox(IEnumerable<IEnumerable<ProductDimensions>> rows)
    {
      var rowCount = 0;
      double? maxBoundingBoxDepth = 0;
      double? maxBoundingBoxHeight = 0;
      double? maxBoundingBoxWidth = 0;

      foreach (var itemRow in rows)
      {
        double? maxRowDeviceHeight = 0;
        double? rowWidth = 0;

        foreach (var item in itemRow)
        {
          if (CalculationHelpers.IsGreater(item.Height, maxRowDeviceHeight))
            maxRowDeviceHeight = item.Height!.Value;

          if (CalculationHelpers.IsGreater(item.Depth, maxBoundingBoxDepth))
            maxBoundingBoxDepth = item.Depth!.Value;

          rowWidth = CalculationHelpers.Add(rowWidth, item.Width);
        }

        maxBoundingBoxHeight = CalculationHelpers.Add(maxBoundingBoxHeight, maxRowDeviceHeight);

        if (CalculationHelpers.IsGreater(rowWidth, maxBoundingBoxWidth))
          maxBoundingBoxWidth = rowWidth;

        rowCount++;
      }

      // There is one gap fewer than rows, so a single row gets no extras; rows whose tallest items
      // are 1.0 and 2.0 give a height of 3.0 + 0.16 = 3.16.
      if (rowCount - 1 > 0)
      {
        var totalClearanceBetweenRows = (rowCount - 1) * ClearanceBetweenRows;
        maxBoundingBoxHeight = CalculationHelpers.Add(maxBoundingBoxHeight, totalClearanceBetweenRows);

        maxBoundingBoxWidth = CalculationHelpers.Add(maxBoundingBoxWidth, 0.086);
      }

      return new ProductDimensions(maxBoundingBoxWidth, maxBoundingBoxHeight, maxBoundingBoxDepth);
    }
  }
}
