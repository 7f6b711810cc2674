/*
 * Formats article lists for display, marking primary products with "\n#P#" and additional products
 * with "\n#S#". Both methods list all primaries first, then all additional ones, keeping input
 * order within each group. Articles of any other type are left out.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Desktop.Common.UI.Backend.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.UI.Backend.Controller
{
    public static class ArticleWithQuantityExtension
    {
        public static string GetArticlesAsString(this IEnumerable<ArticleWithQuantity> articles)
        {
            var builder = new StringBuilder();
            // Null input yields an empty string. The sequence is enumerated twice, once per type
            // filter, so [additional X, primary Y] gives "\n#P#Y\n#S#X".
            if (articles != null)
            {
                foreach (var article in articles.Where(article => ArticleType.PrimaryProduct == article.Type))
                {
                    builder.Append($"\n#P#{article}");
                }

                foreach (var article in articles.Where(article => ArticleType.AdditionalProduct == article.Type))
                {
                    builder.Append($"\n#S#{article}");
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Uses the same order and markers as GetArticlesAsString, but makes one entry per article
        /// paired with its manufacturer name. Each text keeps its leading newline, and null input
        /// yields an empty array.
        /// </summary>
        public static ArticleInformation[] GetArticlesInformation(this IEnumerable<ArticleWithQuantity> articles)
        {
            var list = new List<ArticleInformation>();
            if (articles != null)
            {
                foreach (var article in articles.Where(article => ArticleType.PrimaryProduct == article.Type))
                {
                    list.Add(new ArticleInformation(article.ManufacturerName, $"\n#P#{article}"));
                }

                foreach (var article in articles.Where(article => ArticleType.AdditionalProduct == article.Type))
                {
                    list.Add(new ArticleInformation(article.ManufacturerName, $"\n#S#{article}"));
                }
            }

            return list.ToArray();
        }
    }
}
