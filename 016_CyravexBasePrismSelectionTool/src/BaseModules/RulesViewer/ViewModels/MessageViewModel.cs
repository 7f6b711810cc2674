/*
 * Wraps one MessageBase for the rules viewer, holding no state beyond that message. Text
 * properties read straight through to it, and every Can check or action forwards to the message's
 * SelectionStrategy. Go-to lookups reach the message only when it also implements IGoToHandler.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Model;
using Cyravex.Rule;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.ViewModels {
	public class MessageViewModel : ViewModelBase, IGoToHandler {
		readonly MessageBase _message;

		public MessageViewModel(MessageBase message) {
			_message = message;
		}

		public string Details => _message.Details;

		public string Header => _message.Header;

		public bool IsHidden => _message.IsHidden;

		public string MessageIdentifier => _message.Identifier;
		public string MessageType => _message.MessageType;

		public string NavigationTextId => _message.NavigationTextId;

		public string Solution => _message.Solution;

		public string SourceObject => _message.Source;

		public string SourceObjectTree => _message.SourceObjectTree;

		public void AutoCorrect() {
			_message.SelectionStrategy.AutoCorrect();
		}

		public bool CanAutoCorrect() {
			return _message.SelectionStrategy.CanAutoCorrect();
		}

		public bool CanCopy() {
			return _message.SelectionStrategy.CanCopy();
		}

		public bool CanDelete() {
			return _message.SelectionStrategy.CanDelete();
		}

		public bool CanHide() {
			return _message.SelectionStrategy.CanHide();
		}

		public bool CanHideAllOfType() {
			return _message.SelectionStrategy.CanHideAllOfType();
		}

		public bool CanNavigate() {
			return _message.SelectionStrategy.CanNavigate();
		}

		public void Copy() {
			_message.SelectionStrategy.Copy();
		}

		public string GetText(string id) {
			return _message.GetText(id);
		}

		public bool HasErrors() {
			return _message.SelectionStrategy.HasErrors();
		}

		public void Delete() {
			_message.SelectionStrategy.Delete();
		}

		public void Hide() {
			_message.SelectionStrategy.Hide();
		}

		public void HideAllOfType() {
			_message.SelectionStrategy.HideAllOfType();
		}

		public void Navigate() {
			_message.SelectionStrategy.Navigate();
		}

		/// <summary>
		/// Returns an empty sequence rather than null when the wrapped message is not an
		/// IGoToHandler, so callers can run Any() on the result without a null check.
		/// </summary>
		public IEnumerable<IIdentifiable<string>> GetGoToObjects() {
			var goToHandler = _message as IGoToHandler;

			return goToHandler == null ? Enumerable.Empty<IIdentifiable<string>>() : goToHandler.GetGoToObjects();
		}

		/// <summary>
		/// Yields null when the wrapped message is not an IGoToHandler, which is why callers chain
		/// on the result with ?.
		/// </summary>
		public RuleConstraintViolation GetViolation() {
			return (_message as IGoToHandler)?.GetViolation();
		}
	}
}
