/*
 * Print payload for a motion-control details popup: two text fields, a table of detail rows and
 * raw graph bytes, on top of the shared header-bearing print base.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.ViewModels.Popups;

namespace Cyravex.Talnedor.Product.CpuAssistant.data.Printing
{
    internal class MotionControlDetailsPopupData : PrintObjectWithSiemensHeader
    {
        public string IdentifiableText { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Starts as an empty list, so readers can enumerate it unless a caller assigns null.
        /// </summary>
        public IList<DetailsPopupTableTuple> MotionControlDetailsPopupTuples { get; set; } =
            new List<DetailsPopupTableTuple>();

        public byte[] GraphBytes { get; set; }
    }
}
