using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;

namespace Desktop.Common.UI.Printing.DataCollectors
{
    public class EmptyReportHeadData : IReportHeadData
    {
        public void Initialize()
        {
        }

        public void Deinitialize()
        {
        }

        public TypeDescriptionData CollectTypeDescription()
        {
            TypeDescriptionData data = new()
            {
                HeaderText = "",
                TypeDescription = null
            };

            return data;
        }

        public TableData CollectArticleNumbers()
        {
            TableData data = new()
            {
                HeaderText = string.Empty,
                DataDictionary = null
            };

            return data;
        }

        /// <summary>
        /// Returns a new instance on every call, so callers may change it without affecting later
        /// calls.
        /// </summary>
        public DataRowList<ArticleData> CollectArticleData()
        {
            DataRowList<ArticleData> data = new()
            {
                HeaderText = string.Empty,
                DataRows = null
            };

            return data;
        }
    }
}
