/*
 * Message carrying the smart filter criterion whose setting changed. The debugger display shows
 * that criterion, and the property can be replaced after construction.
 */
namespace Cyravex.Business.SelectionTool.Messages
{
    using System.Diagnostics;

    using Cyravex.Business.SelectionTool.Model.SmartFilters;
    using Cyravex.Messaging;

    [DebuggerDisplay("FilterCriterion={FilterCriterion}")]
    public class SmartFilterSettingChangedMessage : Message
    {
        public SmartFilterSettingChangedMessage(object sender, ISmartFilterCriterion filterCriterion)
            : base(sender)
        {
            this.FilterCriterion = filterCriterion;
        }

        public ISmartFilterCriterion FilterCriterion { get; set; }
    }
}
