// The order list's user setting names: the groupings (names that AppSettings.OrderListGrouping holds).
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ValueObjects
{
    public static class OrderListModernUserSettingsContract
    {
        /// <summary>The groupings of the order list; their names are the stored setting values.</summary>
        public enum GroupBy
        {
            DeviceName,
            SummarizedGrouping,
            HierachicalGrouping,
            ArticleMlfb,
            ArticleText,
            ProjectName
        }
    }
}
