/*
 * Represents an order number together with its E and C rows. It is built either directly from an
 * order number and identifier, or from an article. The article constructor takes the identifier
 * only from an OrderDelta and the rows only from other articles, so an OrderDelta gets no rows and
 * other articles get no stored identifier. GetUId returns the stored identifier when there is one.
 * Otherwise it joins the order number with the rows rendered by GetEcRowsAsRawText.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Text;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Model
{
    public class Mlfb
    {
        private readonly string _uid;
        public IReadOnlyDictionary<string, string> ERows { get; } = new Dictionary<string, string>();
        public IReadOnlyDictionary<string, string> CRows { get; } = new Dictionary<string, string>();

        public Mlfb(string orderNumber, string uid)
        {
            OrderNumber = orderNumber;
            _uid = uid;
        }

        public Mlfb(Article article, IProductService productService)
        {
            if (article is OrderDelta)
            {
                _uid = ((OrderDelta)article).EcString;
            }
            else
            {
                // Null row results are replaced by empty dictionaries, so the row methods below
                // can enumerate them without null checks.
                ERows = article.GetERows() ?? new Dictionary<string, string>();
                CRows = article.GetCRows() ?? new Dictionary<string, string>();
            }
            OrderNumber = article.Mlfb;
            IsForeignProduct = article.IsForeignProduct(productService);
            Ean = article.GetProperty("EAN")?.ToString();
            ProposedOrderQuantity = article.ProposedOrderQuantity;
        }

        public int ProposedOrderQuantity { get; }
        public string Ean { get; }
        public bool IsForeignProduct { get; }
        public string OrderNumber { get; }

        /// <summary>
        /// True for the order number of a drive train (set by the drive-train service when it creates it).
        /// </summary>
        public bool IsDriveTrain { get; set; }

        public string GetEcRowsAsRawText(string rowsSeparator = ";", bool withHeader = false, ArticleProperties.Values.RowTypes rowTypes = ArticleProperties.Values.RowTypes.Undefine)
        {
            // Without rows of either kind the result is null rather than an empty string.
            if (!HasEcRows())
            {
                return null;
            }

            // Starting from null is harmless because string concatenation treats null as empty.
            var ecRows = default(string);

            // Undefine takes both row kinds, while E or C takes only that kind. For example, E
            // rows A:1 and B:2 with ";" and no header build "A:1;B:2;".
            if (ERows.Any() && (rowTypes == ArticleProperties.Values.RowTypes.Undefine || rowTypes == ArticleProperties.Values.RowTypes.E ))
            {
                if (withHeader) ecRows += "E:" + Environment.NewLine;
                ecRows = ERows.Aggregate(ecRows, (current, eRow) => current + string.Format("{0}:{1}{2}", eRow.Key, eRow.Value, rowsSeparator));
            }

            if (CRows.Any() && (rowTypes == ArticleProperties.Values.RowTypes.Undefine || rowTypes == ArticleProperties.Values.RowTypes.C))
            {
                if (withHeader) ecRows += "C:" + Environment.NewLine;
                ecRows = CRows.Aggregate(ecRows, (current, cRow) => current + string.Format("{0}:{1}{2}", cRow.Key, cRow.Value, rowsSeparator));
            }

            // Each row is followed by the separator, so the one after the last row is trimmed
            // here, giving "A:1;B:2" in the example above.
            if (!string.IsNullOrEmpty(ecRows) && !string.IsNullOrEmpty(rowsSeparator))
            {
                ecRows = ecRows.TrimEnd(rowsSeparator);
            }

            return ecRows;
        }

        private bool HasEcRows()
        {
            return ERows.Any() || CRows.Any();
        }

        public string GetUId()
        {
            // Without a stored identifier, order number "X" with E row A:1 gives "X;A:1", because
            // rows are joined with commas here.
            if (_uid != null) return _uid;

            return OrderNumber + ";" + GetEcRowsAsRawText(",", false, ArticleProperties.Values.RowTypes.Undefine);
        }
    }
}
