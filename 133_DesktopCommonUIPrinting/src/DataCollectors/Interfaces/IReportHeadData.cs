/*
 * Contract for producing a report's head section: type description, article-number table and
 * article data rows.
 */
using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Common.UI.Printing.DataCollectors.Interfaces;

public interface IReportHeadData : IDataInitialize
{
    TypeDescriptionData CollectTypeDescription();

    TableData CollectArticleNumbers();

    DataRowList<ArticleData> CollectArticleData();
}
