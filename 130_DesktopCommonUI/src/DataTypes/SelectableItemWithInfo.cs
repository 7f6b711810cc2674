using System.Collections.Generic;
using System.Linq;

namespace Desktop.Common.UI.DataTypes
{
    /// <summary>
    /// This type is used for an item that needs to turn red with info
    /// on selection change.
    /// </summary>
    public class SelectableItemWithInfo : SelectableItem
    {

        private IEnumerable<string> _messageIds;

        /// <summary>
        /// Setting messages also updates TooltipDuration to 5000 ms per message. Three ids give
        /// 15000.
        /// </summary>
        public IEnumerable<string> MessageIds
        {
            get => _messageIds;
            set
            {
                SetProperty(ref _messageIds, value);
                // Count() enumerates the sequence once more, so pass a materialised collection.
                TooltipDuration = (_messageIds?.Count() ?? 0) * 5000;
            }
        }

        private int _tooltipDuration;

        public int TooltipDuration 
        { 
            get => _tooltipDuration;
            set => SetProperty(ref _tooltipDuration, value);
        }
    }
}
