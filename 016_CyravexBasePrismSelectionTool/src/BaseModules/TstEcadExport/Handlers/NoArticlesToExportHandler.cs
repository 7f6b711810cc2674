/*
 * Yields a blocking error when the helper finds no exportable article in the solution, and nothing
 * when at least one exists.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Helpers;
using Cyravex.Text;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Handlers
{
    public class NoArticlesToExportHandler : IExportStateHandler
    {
        private readonly ITextProvider<string> _textProvider;
        private readonly QuadatoExportHelper _quadatoExportHelper;

        public NoArticlesToExportHandler(ITextProvider<string> textProvider, QuadatoExportHelper quadatoExportHelper)
        {
            _textProvider = textProvider;
            _quadatoExportHelper = quadatoExportHelper;
        }
        
        public IEnumerable<IQuadatoExportInfo> Execute()
        {
            if (HasArticlesToExport())
            {
                yield break;
            }

            var message = _textProvider.GetText("TstEcadExport.ExportPopup.ExportInfos.NoExportableArticle");
            yield return new QuadatoExportError(message);
        }

        private bool HasArticlesToExport()
        {
            // Any() stops at the first exportable article. The helper does not cache the
            // exportable sequence, so the exportability test runs again on every call, over the
            // helper's cached article list.
            return _quadatoExportHelper.GetExportableArticles().Any();
        }
    }
}
