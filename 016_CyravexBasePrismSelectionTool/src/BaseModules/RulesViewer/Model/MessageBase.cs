/*
 * Defines the read-only shape of one rules-viewer message. It covers the permission flags the
 * viewer checks, the display texts, the type and identifier strings, and the selection strategy
 * that carries the message's actions. Subclasses supply every member.
 */
#region Using Directives

using Cyravex.Graph;
using Cyravex.Text;

#endregion

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Model
{
    public abstract class MessageBase
    {
        #region Properties

        public abstract bool CanAutoCorrect { get; }

        public abstract bool CanHide { get; }

        public abstract bool CanNavigate { get; }

        public abstract bool CanDelete { get; }

        public abstract bool CanPublishGoTo { get; }

        public abstract string Details { get; }

        public abstract string Header { get; }

        public abstract bool IsHidden { get; }

        public abstract string Identifier { get; }

        public abstract string MessageType { get; }

        public abstract string NavigationTextId { get; }

        public abstract IMessageSelectionStrategy SelectionStrategy { get; }

        public abstract string Solution { get; }

        public abstract string Source { get; }

        public abstract string SourceObjectTree { get; }

        #endregion

        #region Methods

        /// <summary>
        /// The subclasses resolve text differently: one falls back to the id itself when no text
        /// exists, the other passes the id to an injected text provider.
        /// </summary>
        public abstract string GetText(string id);

        #endregion
    }
}
