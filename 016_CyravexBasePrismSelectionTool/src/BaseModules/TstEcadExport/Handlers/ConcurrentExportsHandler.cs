/*
 * Turns an exceeded contingent into a single blocking error message and yields nothing otherwise.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Core;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Handlers
{
    public class ConcurrentExportsHandler : IExportStateHandler
    {
        private readonly ITextProvider<string> _textProvider;
        private readonly IContingentInfo _contingentInfo;
        
        public ConcurrentExportsHandler(ITextProvider<string> textProvider, IContingentInfo contingentInfo)
        {
            _textProvider = textProvider;
            _contingentInfo = contingentInfo;
        }
        
        public IEnumerable<IQuadatoExportInfo> Execute()
        {
            // Because this is an iterator, the check runs only when the caller enumerates the
            // result, not when the handler is built, so it reads the contingent as it is at that
            // moment.
            if (_contingentInfo.Exceeded == false)
            {
                yield break;
            }
       
            var exportInfo = new QuadatoExportError(_textProvider.GetText("TstEcadExport.ExportPopup.ExportInfos.ContingentExceeded"));
            yield return exportInfo;
        }
    }
}
