/*
 * Serves a set of rule constraint violations to its own MessageViewerViewModel, acting as both its
 * message loader and its navigation handler. GetMessages turns a locked snapshot of the violations
 * into RuleMessage objects, built with the resolved services and the current CanPublishGoTo flag.
 * UpdateViolations replaces the list and raises Updated, which makes the viewer rebuild. Go-to
 * either invokes a navigation callback found on the selected violation's rule result or publishes
 * the selected message's go-to objects through GoToFired.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Model;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.Rule;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.ViewModels {
	public class RulesContentViewModel : ViewModelBase, IMessageNavigation, IMessageLoader {
		readonly ILocaleAppComponent _localeAppComponent;
		readonly INavigationService _navigationService;
		readonly IProductService _productService;
		readonly List<RuleConstraintViolation> _ruleConstraintViolations;
		readonly ISolutionGraph _solutionGraph;
		readonly ITextProvider<string> _textProvider;
		readonly IRuleViolationsInformationService _violationInformationService;
		/// <summary>
		/// Invoked by Close and after a callback-driven GoTo; while it is null, closing does
		/// nothing.
		/// </summary>
		public Action CloseAction;

		public RulesContentViewModel(IEnumerable<RuleConstraintViolation> ruleConstraintViolations) {
			// The input is copied, so later changes to the caller's sequence have no effect, and
			// null becomes an empty list. The three TryGetInstance lookups may yield null
			// services, which are passed on to each RuleMessage as they are.
			_ruleConstraintViolations = ruleConstraintViolations?.ToList() ?? new List<RuleConstraintViolation>();
			_solutionGraph = ServiceLocator.Current.TryGetInstance<ISolutionGraph>();
			_navigationService = ServiceLocator.Current.GetInstance<INavigationService>();
			_productService = ServiceLocator.Current.TryGetInstance<IProductService>();
			_localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
			_textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
			_violationInformationService = ServiceLocator.Current.TryGetInstance<IRuleViolationsInformationService>();
			// The viewer loads messages from this object inside its own constructor, so this line
			// must come after every service field above has been set.
			Viewer = new MessageViewerViewModel(this, this);
		}

		public bool CanPublishGoTo { get; set; }

		public ObservableCollection<MessageViewModel> ErrorRules => Viewer.ErrorMessages;

		public ObservableCollection<MessageViewModel> InfoRules => Viewer.InfoMessages;

		public MessageViewerViewModel Viewer { get; }

		public ObservableCollection<MessageViewModel> WarningRules => Viewer.WarningMessages;

		public bool ErrorExists() {
			return Viewer.HasUnhandledErrors();
		}

		IEnumerable<RuleConstraintViolation> GetViolations() {
			// Copies the list under the lock, so callers enumerate a snapshot that
			// UpdateViolations cannot change mid-iteration.
			lock (_ruleConstraintViolations) {
				return _ruleConstraintViolations.ToList();
			}
		}

		public void RefreshCommands() {
			Viewer.Refresh();
		}

		/// <summary>
		/// Each RuleMessage reads the flag when it is built, so the viewer is refreshed to rebuild
		/// its messages with the new value.
		/// </summary>
		public void ShowGoToCommand(bool show) {
			CanPublishGoTo = show;
			RefreshCommands();
		}

		public event Action<IEnumerable<IIdentifiable<string>>> GoToFired;

		public IEnumerable<MessageBase> GetMessages() {
			// Every call builds fresh RuleMessage objects from the current snapshot.
			return GetViolations().Select(c => new RuleMessage(c, _violationInformationService, _productService, _localeAppComponent, _solutionGraph, _textProvider, CanPublishGoTo));
		}

		public event EventHandler Updated;

		/// <summary>
		/// Returns true when the selection's rule is a RuleWrapper whose Result has a
		/// NavigationCallback. Without such a callback, it is true only if CanPublishGoTo is set
		/// and the message has go-to objects. With no selection, it returns false.
		/// </summary>
		public bool CanGoTo() {
			var violation = Viewer.SelectedViolation;
			var result = (violation?.GetViolation()?.Rule as RuleWrapper)?.Result;

			if (violation != null) {
				if (result == null || result.NavigationCallback == null) {
					if (CanPublishGoTo) {
						return violation.GetGoToObjects().Any();
					}

					return false;
				}

				return true;
			}

			return false;
		}

		public void GoTo() {
			// Assumes a selection exists, which holds whenever the command's CanGoTo gate passed.
			var messageViewModel = Viewer.SelectedViolation;
			var result = (messageViewModel.GetViolation()?.Rule as RuleWrapper)?.Result;
			if (result != null) {
				if ( result.NavigationCallback != null) {
					result.NavigationCallback.Invoke(_navigationService);
					CloseAction?.Invoke();
					// Both branches follow their publish with a trailing null.
					GoToFired?.Invoke(null);

					return;
				}
			}

			GoToFired?.Invoke(messageViewModel.GetGoToObjects());
			GoToFired?.Invoke(null);
		}

		public void Close() {
			CloseAction?.Invoke();
		}

		public void UpdateViolations(IEnumerable<RuleConstraintViolation> ruleConstraintViolations) {
			lock (_ruleConstraintViolations) {
				_ruleConstraintViolations.Clear();
				_ruleConstraintViolations.AddRange(ruleConstraintViolations);
			}

			// Raised outside the lock, so handlers, which call GetViolations during the rebuild,
			// run without the lock held.
			Updated?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Resetting the viewer also detaches it from this object's Updated event.
		/// </summary>
		public override void Reset() {
			base.Reset();
			Viewer.Reset();
		}
	}
}
