/*
 * Tells handlers of a details-result change whether details highlighting is on; the flag remains
 * settable.
 */
using System;

namespace Desktop.Converter.UI.Backend.LineModule.Controllers.Combi
{
    public class DetailsResultChangedEventArgs : EventArgs
    {
        public bool IsDetailsHighlighting { get; set; }

        public DetailsResultChangedEventArgs(bool isDetailsHighlighting)
        {
            IsDetailsHighlighting = isDetailsHighlighting;
        }
    }
}
