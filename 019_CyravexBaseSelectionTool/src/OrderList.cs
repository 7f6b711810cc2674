/*
 * Defines string keys for how an order list is grouped, by article Mlfb, text, project or device,
 * and whether the grouping is summarized or hierarchical.
 */
namespace Cyravex.Base.SelectionTool
{
  public struct OrderListGrouping
  {
    public const string ArticleMlfb = "ArticleMlfb";
    public const string ArticleText = "ArticleText";
    public const string ProjectName = "ProjectName";
    public const string DeviceName = "DeviceName";
    public const string SummarizedGrouping = "SummarizedGrouping";
    public const string HierachicalGrouping = "HierachicalGrouping";
  }

  /// <summary>
  /// Keys for sortable order-list columns, covering the order flag, article text and Mlfb, device,
  /// project, counts, single and summed price, export quantity and pieces.
  /// </summary>
  public struct OrderListSorting
  {
    public const string IsOrderColumn = "IsOrderColumn";
    public const string ArticleTextColumn = "ArticleTextColumn";
    public const string GroupedArticleTextColumn = "GroupedArticleTextColumn";
    public const string ArticleMlfbColumn = "ArticleMlfbColumn";
    public const string DeviceColumn = "DeviceColumn";
    public const string ProjectColumn = "ProjectColumn";
    public const string ArticleCountColumn = "ArticleCountColumn";
    public const string SingleArticlePrizeColumn = "SingleArticlePrizeColumn";
    public const string SumPrizeColumn = "SumPrizeColumn";
    public const string ExportQuantityColumn = "ExportQuantityColumn";
    public const string PiecesColumn = "PiecesColumn";
  }
}
