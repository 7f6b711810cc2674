/*
 * Builds a warning that lists the articles which cannot be exported, one bullet line per distinct
 * Mlfb, under a localized heading. The helper supplies the non-exportable articles. Each one
 * becomes a display result that carries its device name and product text, and the comparer
 * collapses the results by Mlfb.
 */
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Core;
using System.Text;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Helpers;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Handlers
{
    public class NonExportableArticlesHandler : IExportStateHandler
    {
        private readonly ITextProvider<string> _textProvider;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IProductService _productService;
        private readonly QuadatoExportHelper _quadatoExportHelper;
        
        public NonExportableArticlesHandler(ITextProvider<string> textProvider, ISolutionGraph solutionGraph, IProductService productService, QuadatoExportHelper quadatoExportHelper)
        {
            _textProvider = textProvider;
            _solutionGraph = solutionGraph;
            _productService = productService;
            _quadatoExportHelper = quadatoExportHelper;
        }
        
        public IEnumerable<IQuadatoExportInfo> Execute()
        {
            // The result set is built here and then built again inside GetText. The helper reuses
            // its cached article list, but the device and product-text lookups run again.
            if (HasNotExportableArticles() == false)
            {
                yield break;
            }

            var text = GetText();
            var exportInfo = new QuadatoExportWarning(text);
            yield return exportInfo;
        }

        private bool HasNotExportableArticles()
        {
            var nonExportableResults = GetNotExportableArticleResults();
            // A null or empty set means nothing is reported, so Execute yields no warning.
            return nonExportableResults != null && nonExportableResults.Any();
        }

        private string GetText()
        {
            var stringBuilder = new StringBuilder();
            var text = _textProvider.GetText("TstEcadExport.ExportPopup.ExportInfos.UnexportableArticles");
            stringBuilder.AppendLine(text);
            // The lines follow the hash set's enumeration order, not the order of the articles in
            // the graph.
            foreach (var nonExportableArticle in GetNotExportableArticleResults())
            {
                stringBuilder.AppendLine(nonExportableArticle.ToString());
            }
            return stringBuilder.ToString();
        }

        private IEnumerable<NonExportableArticleResult> GetNotExportableArticleResults()
        {
            var nonExportableArticles = _quadatoExportHelper.GetNonExportableArticles();
            // The set uses the Mlfb comparer, so two articles with the same Mlfb on different
            // devices produce only one line. ToHashSet adds items in sequence, so the first result
            // for that Mlfb is the one kept, together with its device name.
            return nonExportableArticles.Select(x => NonExportableArticleResult.CreateByArticle(x, _productService, _solutionGraph)).Distinct().ToHashSet(new NonExportableArticlesResultEqualityComparer());
        }
    }

    /// <summary>
    /// An immutable display record for one non-exportable article. The constructor and setters are
    /// private, so instances come only from CreateByArticle.
    /// </summary>
    public class NonExportableArticleResult
    {
        public string Id { get; private set; }
        public string Mlfb { get; private set; }
        public string Name { get; private set; }
        public string DeviceName { get; private set; }

        private NonExportableArticleResult()
        {
        }
        
        /// <summary>
        /// DeviceName comes from the article's device in the solution graph. Name is the product
        /// service's text for the Mlfb in the current culture.
        /// </summary>
        public static NonExportableArticleResult CreateByArticle(Article article, IProductService productService, ISolutionGraph solutionGraph) => new  ()
        {
            Mlfb = article.Mlfb,
            DeviceName = article.GetDevice(solutionGraph).Name,
            Name = productService.GetArticleText(article.Mlfb, CultureInfo.CurrentCulture),
            Id = article.Id,
        };
        
        /// <summary>
        /// Each line starts with two non-breaking spaces and a bullet, giving a line such as "  •
        /// DeviceName - Mlfb - Name".
        /// </summary>
        public override string ToString() => $"\u00A0\u00A0 • {DeviceName} - {Mlfb} - {Name}";
    }

    /// <summary>
    /// Treats results as equal when their Mlfb strings match, ignoring Id, device and name.
    /// </summary>
    public class NonExportableArticlesResultEqualityComparer : IEqualityComparer<NonExportableArticleResult>
    {
        public bool Equals(NonExportableArticleResult x, NonExportableArticleResult y)
        {
            // The null-conditional access makes two null results equal, and a null result also
            // equals a result whose Mlfb is null.
            return x?.Mlfb == y?.Mlfb;
        }

        public int GetHashCode(NonExportableArticleResult obj)
        {
            // Unlike Equals, this throws when obj or its Mlfb is null.
            return obj.Mlfb.GetHashCode();
        }
    }
}
