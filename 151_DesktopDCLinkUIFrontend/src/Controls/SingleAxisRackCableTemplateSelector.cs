/*
 * Chooses the data template that draws a rack item from the frame size of its Item. Each of the
 * three frame-size codes maps to its own template property, which is set from outside.
 */
using Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RackItems;
using System.Windows;
using System.Windows.Controls;

namespace Desktop.DCLink.UI.Frontend.Controls
{
    public class SingleAxisRackCableTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CableTemplateFSA { get; set; }
        public DataTemplate CableTemplateFSB { get; set; }
        public DataTemplate CableTemplateFSC { get; set; }
        public DataTemplate EmptyCableTemplate { get; set; }

        private const string FSA = "FSA";
        private const string FSB = "FSB";
        private const string FSC = "FSC";

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Items that are not RackItemViewModel instances fall back to EmptyCableTemplate. So
            // do unmatched or null frame sizes.
            var rackCable = item as RackItemViewModel;
            if (rackCable != null)
            {
                // The string match is exact and case-sensitive.
                switch (rackCable.Item.FrameSize)
                {
                    case FSA:
                        return CableTemplateFSA;
                    case FSB:
                        return CableTemplateFSB;
                    case FSC:
                        return CableTemplateFSC;
                }
            }
            return EmptyCableTemplate;
        }

    }
}
