/*
 * Shows plugin messages in a modal rules popup and also acts as the message loader for that popup.
 * Show stores the messages and passes this same instance to the popup's view model, which can then
 * read them back through GetMessages. Updated accepts handlers but never raises the event, so the
 * list changes only on the next Show.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.ViewModels;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Views;
using Cyravex.Plugin;
using Cyravex.Windows.Prism.Popup;
using System;
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    internal class PluginMessageViewer : IMessageViewer, IMessageLoader
    {
        private readonly IPopupService _popupService;
        private IEnumerable<Message> _messages;

        public PluginMessageViewer(IPopupService popupService)
        {
            _popupService = popupService;
        }

        /// <summary>
        /// An iterator, so each Message is wrapped in a PluginMessage only when the result is
        /// enumerated, using whatever Show stored last; before any Show it yields nothing.
        /// </summary>
        public IEnumerable<MessageBase> GetMessages()
        {
            if (_messages == null)
            {
                yield break;
            }

            foreach (Message message in _messages)
            {
                yield return new PluginMessage(message);
            }
        }

        /// <summary>
        /// Handlers are dropped on add and remove, so subscribers are never notified.
        /// </summary>
        public event EventHandler Updated
        {
            add { }
            remove { }
        }

        public void Show(IEnumerable<Message> messages)
        {
            // Stored before the view model is built so the popup finds these messages as soon as
            // it loads them; when the popup service is null, the messages are still stored but
            // nothing is shown.
            _messages = messages;

            var viewModel = new PluginRulesPopupViewModel(this);
            _popupService?.ShowModal<PluginRulesPopup>(viewModel);
        }
    }
}
