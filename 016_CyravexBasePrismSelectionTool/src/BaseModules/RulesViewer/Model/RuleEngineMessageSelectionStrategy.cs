/*
 * Selection strategy for a message that offers only copying: every Can query except CanCopy
 * returns false, the action methods do nothing, and HasErrors reports false. Copy reads the
 * wrapped message's texts and the text provider's labels and puts a formatted summary on the
 * clipboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Model;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Model
{
    internal class RuleEngineMessageSelectionStrategy : IMessageSelectionStrategy
    {
        private readonly MessageBase _message;
        private readonly ITextProvider<string> _textProvider;

        public RuleEngineMessageSelectionStrategy(ITextProvider<string> textProvider, MessageBase message)
        {
            _textProvider = textProvider;
            _message = message;
        }

        private static string GetFormatText(Dictionary<string, string> textParts)
        {
            StringBuilder sb = new StringBuilder();
            // The longest label plus two sets the column width, so the values line up; with labels
            // of 7 and 10 characters, each label is padded to 12.
            int maxSize = textParts.Keys.Max(item => item.Length) + 2;
            foreach (var item in textParts)
            {
                sb.AppendLine($"{item.Key.PadRight(maxSize)}{item.Value}");
            }

            return sb.ToString();
        }

        public void AutoCorrect()
        {
        }

        public bool CanAutoCorrect() => false;

        public bool CanCopy() => true;

        public bool CanHide() => false;

        public bool CanHideAllOfType() => false;

        public bool CanNavigate() => false;

        public void Copy()
        {
            // Four localized labels map to the message's details, solution, source tree and type;
            // the labels are dictionary keys, so each one must be distinct.
            Dictionary<string, string> textParts = new Dictionary<string, string>{
            { _textProvider.GetText("RVV.V.1"), _message.Details },
            { _textProvider.GetText("RVV.V.6"), _message.Solution },
            { _textProvider.GetText("RVV.V.3"), _message.SourceObjectTree},
            { _textProvider.GetText("RVV.V.5"), _message.MessageType }
        };

            string textToCopy = GetFormatText(textParts);
            // A heading line with the message type and a line with the header and the quoted
            // source go before the aligned label rows.
            textToCopy = $"=== {_message.MessageType} ==={Environment.NewLine}{_message.Header} - '{_message.Source}'{Environment.NewLine}" + textToCopy;

            Clipboard.SetText(textToCopy);
        }

        public void Hide()
        {
        }

        public void HideAllOfType()
        {
        }

        public void Navigate()
        {
        }

        public bool CanDelete() => false;

        public void Delete()
        {
        }

        public bool HasErrors() => false;
    }
}
