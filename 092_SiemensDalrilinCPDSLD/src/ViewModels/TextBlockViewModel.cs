using System.Windows;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// Class that holds the text block properties that are displayed.
    /// </summary>
    internal class TextBlockViewModel : SldComponentViewModel
    {
        /// <summary>
        /// Fixed at construction, so changing the label means creating a new instance.
        /// </summary>
        public string Text { get; }

        public TextBlockViewModel(string text)
        {
            Text = text;
        }
    }
}
