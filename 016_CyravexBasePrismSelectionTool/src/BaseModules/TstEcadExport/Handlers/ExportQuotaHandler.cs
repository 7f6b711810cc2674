/*
 * Always yields exactly one informational message that reports the current hourly and monthly
 * export counts.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Core;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Handlers
{
    public class ExportQuotaHandler : IExportStateHandler
    {
        private readonly ITextProvider<string> _textProvider;
        private readonly IContingentInfo _contingentInfo;
        
        public ExportQuotaHandler(ITextProvider<string> textProvider,  IContingentInfo contingentInfo)
        {
            _textProvider = textProvider;
            _contingentInfo = contingentInfo;
        }

        public IEnumerable<IQuadatoExportInfo> Execute()
        {
            // The localized template receives PerHour as {0} and PerMonth as {1}; counts of 2 and
            // 14 appear as those numbers. string.Format throws a FormatException if the template
            // refers to an index above 1.
            var message = string.Format(
                _textProvider.GetText("TstEcadExport.ExportPopup.ExportInfos.ContingentInfo"), 
                _contingentInfo.PerHour,
                _contingentInfo.PerMonth);
            
            yield return new QuadatoExportInfo(message);
        }
    }
}
