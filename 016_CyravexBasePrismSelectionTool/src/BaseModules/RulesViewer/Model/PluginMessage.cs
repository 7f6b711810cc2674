/*
 * Wraps a plugin Message for the rules viewer and reads its text, description, solution and
 * context through ProgramText lookups. Its severity is exposed as a fixed string. Every action is
 * disabled because the paired PluginMessageSelectionStrategy answers false to each Can* query and
 * its action methods do nothing, so the viewer offers no auto-correct, hide, navigate or delete
 * for these messages.
 */
#region Using Directives

using System;

using Cyravex.Plugin;
using Cyravex.Plugin.Wpf;
using Cyravex.Text;

#endregion

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Model
{
    internal class PluginMessage : MessageBase
    {
        #region Fields

        private readonly Message _message;

        #endregion

        #region Constructors

        public PluginMessage(Message message)
        {
            _message = message;
            // The strategy is fixed at construction, and the four Can* properties below ask it on
            // every read.
            SelectionStrategy = new PluginMessageSelectionStrategy();
        }

        #endregion

        #region Properties

        #region Overrides

        public override bool CanAutoCorrect => SelectionStrategy.CanAutoCorrect();

        public override bool CanHide => SelectionStrategy.CanHide();

        public override bool CanNavigate => SelectionStrategy.CanNavigate();

        public override bool CanDelete => SelectionStrategy.CanDelete();

        /// <summary>
        /// Never assigned, so CanPublishGoTo is always false; IsHidden, NavigationTextId and Source
        /// likewise keep their default values of false and null.
        /// </summary>
        public override bool CanPublishGoTo { get; }

        public override string Details => GetText(_message.Description);

        public override string Header => GetText(_message.Text);

        public override bool IsHidden { get; }

        /// <summary>
        /// Identifier reuses the severity string, so every message of one type has the same
        /// identifier.
        /// </summary>
        public override string Identifier => GetMessageType();

        public override string MessageType => GetMessageType();

        public override string NavigationTextId { get; }

        public override IMessageSelectionStrategy SelectionStrategy { get; }

        public override string Solution => GetText(_message.Solution);

        public override string Source { get; }

        public override string SourceObjectTree => GetText(_message.Context);

        #endregion

        #endregion

        #region Methods

        private string GetMessageType()
        {
            switch (_message.MessageType)
            {
                case MessageTypes.Info:
                    return "Info";
                case MessageTypes.Warning:
                    return "Warning";
                case MessageTypes.Error:
                    return "Error";
            }

            // Any MessageTypes value other than Info, Warning or Error throws here, so reading
            // Identifier or MessageType throws for such a message.
            throw new ArgumentOutOfRangeException();
        }

        public override string GetText(string id)
        {
            ProgramText programText = new ProgramText(id);
            // When ProgramText has no text for the id, the id itself is shown instead of null.
            return programText.Text ?? id;
        }

        #endregion
    }


    /// <summary>
    /// Null-object strategy: every query, including HasErrors and CanCopy, returns false, and every
    /// action method returns without doing anything.
    /// </summary>
    public class PluginMessageSelectionStrategy : IMessageSelectionStrategy
    {
        #region Methods

        public void AutoCorrect()
        {
        }

        public bool CanAutoCorrect()
        {
            return false;
        }

        public bool CanCopy()
        {
            return false;
        }

        public bool CanHide()
        {
            return false;
        }

        public bool CanHideAllOfType()
        {
            return false;
        }

        public bool CanNavigate()
        {
            return false;
        }

        public void Copy()
        {
        }

        public bool HasErrors()
        {
            return false;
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

        public bool CanDelete()
        {
            return false;
        }

        public void Delete()
        {
        }

        #endregion
    }
}
