/*
 * Yields one warning while the disclaimer has not been accepted, and an empty sequence once it
 * has.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Core;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Handlers
{
    public class DisclaimerNotAcceptedHandler : IExportStateHandler
    {
        private readonly ITextProvider<string> _textProvider;
        /// <summary>
        /// Captured once at construction and readonly, so a later acceptance clears the warning
        /// only when a new handler is created with true.
        /// </summary>
        private readonly bool _disclaimerAccepted;
        
        public DisclaimerNotAcceptedHandler(ITextProvider<string> textProvider, bool disclaimerAccepted)
        {
            _textProvider = textProvider;
            _disclaimerAccepted = disclaimerAccepted;
        }
        
        public IEnumerable<IQuadatoExportInfo> Execute()
        {
            if (_disclaimerAccepted)
            {
                yield break;
            }
            
            var exportInfo = 
                new QuadatoExportWarning(_textProvider.GetText("TstEcadExport.ExportPopup.ExportInfos.DisclaimerNotAccepted"));
            yield return exportInfo;
        }
    }
}
