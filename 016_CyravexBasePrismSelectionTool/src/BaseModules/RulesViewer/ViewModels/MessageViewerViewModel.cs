/*
 * Holds the message list shown by a rules viewer and the commands that act on the selected
 * message. RefreshInternal pulls every message from the injected loader, wraps each in a
 * MessageViewModel and sorts them into acknowledged, info, warning, error and unknown lists. A
 * Show method then copies one of those lists into DisplayedMessages, and SetSelection picks the
 * first non-empty list by severity. Changing the selection re-evaluates every command's
 * CanExecute, and each action runs on the selected message and then rebuilds the lists. The
 * loader's Updated event drives the same rebuild until Reset detaches it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Model;
using Cyravex.Collections.Generic;
using Cyravex.Logging;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.ViewModels {
	public class MessageViewerViewModel : ViewModelBase {
		readonly IMessageLoader _loader;
		readonly IMessageNavigation _navigation;
		bool _acknowledgementSelected;
		string _hideRuleInstanceText;
		string _hideRuleText;
		/// <summary>
		/// The current selection; every per-message Can check returns false while it is null.
		/// </summary>
		MessageViewModel _selectedViolation;
		bool _showContextMenu;

		public MessageViewerViewModel(IMessageNavigation navigation, IMessageLoader loader) {
			_navigation = navigation;
			_loader = loader;
			DisplayedMessages = new ObservableCollection<MessageViewModel>();
			AcknowledgeMessages = new ObservableCollection<MessageViewModel>();
			InfoMessages = new ObservableCollection<MessageViewModel>();
			WarningMessages = new ObservableCollection<MessageViewModel>();
			ErrorMessages = new ObservableCollection<MessageViewModel>();
			UnknownMessages = new ObservableCollection<MessageViewModel>();

			ShowErrorMessagesCommand = new DelegateCommand(ShowErrors, CanShowErrors);
			ShowWarningMessagesCommand = new DelegateCommand(ShowWarnings, CanShowWarnings);
			ShowInfoMessagesCommand = new DelegateCommand(ShowInfos, CanShowInfos);
			ShowUnknownMessagesCommand = new DelegateCommand(ShowUnknowns, CanShowUnknowns);
			ShowAcknowledgeMessagesCommand = new DelegateCommand(ShowAcknowledges, CanShowAcknowledges);

			HideMessageTypeCommand = new DelegateCommand(HideMessageType, CanHideMessageType);
			HideSingleMessageCommand = new DelegateCommand(Hide, CanHide);

			DeleteMessageCommand = new DelegateCommand(Delete, CanDelete);

			AutoCorrectionCommand = new DelegateCommand(AutoCorrect, CanAutoCorrect);
			CopyCommand = new DelegateCommand(Copy, CanCopy);
			GoToCommand = new DelegateCommand(GoTo, CanGoTo);
			NavigateCommand = new DelegateCommand(Navigate, CanNavigate);

			// The commands must exist before this call, because RefreshInternal ends in
			// RefreshCommands, which raises CanExecuteChanged on each of them.
			RefreshInternal();
			SetSelection();
		}

		bool CanDelete() {
			if (SelectedViolation == null)
				return false;

			return SelectedViolation.CanDelete();
		}

		void Delete() {
			// Refresh rebuilds the category lists so they reflect the loader's messages after the
			// deletion.
			SelectedViolation?.Delete();
			Refresh();
		}

		public DelegateCommand DeleteMessageCommand { get; set; }

		/// <summary>
		/// Only ShowAcknowledges sets this to true, and only Clear sets it back to false, so it
		/// stays true until the next rebuild.
		/// </summary>
		public bool AcknowledgementSelected {
			get { return _acknowledgementSelected; }
			set {
				if (_acknowledgementSelected == value)
					return;

				_acknowledgementSelected = value;
				OnPropertyChanged(nameof(AcknowledgementSelected));
			}
		}

		public ObservableCollection<MessageViewModel> AcknowledgeMessages { get; }

		public DelegateCommand AutoCorrectionCommand { get; }

		public DelegateCommand CopyCommand { get; }

		public ObservableCollection<MessageViewModel> DisplayedMessages { get; }

		public ObservableCollection<MessageViewModel> ErrorMessages { get; }

		public DelegateCommand GoToCommand { get; }
		/// <summary>
		/// Only OnUpdated raises a change notice for this property.
		/// </summary>
		public bool HasViolations => DisplayedMessages.Any();

		public DelegateCommand HideMessageTypeCommand { get; }

		public string HideRuleInstanceText {
			get { return _hideRuleInstanceText; }
			set {
				_hideRuleInstanceText = value;
				OnPropertyChanged(nameof(HideRuleInstanceText));
			}
		}

		public string HideRuleText {
			get { return _hideRuleText; }
			set {
				_hideRuleText = value;
				OnPropertyChanged(nameof(HideRuleText));
			}
		}

		public DelegateCommand HideSingleMessageCommand { get; }

		public ObservableCollection<MessageViewModel> InfoMessages { get; }

		/// <summary>
		/// Returns true when nothing is selected, so bindings treat an empty selection as not
		/// acknowledged.
		/// </summary>
		public bool IsNotAcknowledged {
			get {
				if (SelectedViolation == null)
					return true;

				return !SelectedViolation.IsHidden;
			}
		}

		public DelegateCommand NavigateCommand { get; }

		public string NavigationTextId => SelectedViolation?.NavigationTextId;

		public MessageViewModel SelectedViolation {
			get { return _selectedViolation; }
			set {
				if (_selectedViolation == value)
					return;

				// Both texts are set only for a non-null selection, so clearing the selection
				// leaves the previous texts in place. The hide-rule text id is chosen by whether
				// the message is already hidden.
				_selectedViolation = value;
				if (_selectedViolation != null) {
					HideRuleText = _selectedViolation.IsHidden ? _selectedViolation.GetText("RVV.View.DiableAcknowledged") : _selectedViolation.GetText("RVV.AcknowledgeType");
					HideRuleInstanceText = _selectedViolation.GetText("RVV.Acknowledge");
				}

				// Every command's Can check reads the selection, so the dependent properties and
				// all CanExecute states are refreshed here.
				ShowContextMenu = value != null;
				OnPropertyChanged(nameof(NavigationTextId));
				OnPropertyChanged(nameof(SelectedViolation));
				OnPropertyChanged(nameof(IsNotAcknowledged));
				RefreshCommands();
			}
		}

		public DelegateCommand ShowAcknowledgeMessagesCommand { get; }

		public bool ShowContextMenu {
			get { return _showContextMenu; }
			set {
				if (_showContextMenu == value)
					return;

				_showContextMenu = value;

				OnPropertyChanged(nameof(ShowContextMenu));
			}
		}

		public DelegateCommand ShowErrorMessagesCommand { get; }

		public DelegateCommand ShowInfoMessagesCommand { get; }

		public DelegateCommand ShowUnknownMessagesCommand { get; }

		public DelegateCommand ShowWarningMessagesCommand { get; }

		public ObservableCollection<MessageViewModel> UnknownMessages { get; }

		public ObservableCollection<MessageViewModel> WarningMessages { get; }

		void AutoCorrect() {
			// An exception from the correction, the rebuild or the reselection is logged and
			// swallowed, and the steps after the failing one are skipped.
			try {
				SelectedViolation?.AutoCorrect();
				Refresh();
				SetSelection();
			} catch (Exception ex) {
				GLog.Error(this, ex);
			}
		}

		bool CanAutoCorrect() {
			if (SelectedViolation == null)
				return false;

			return SelectedViolation.CanAutoCorrect();
		}

		bool CanCopy() {
			if (SelectedViolation == null)
				return false;

			return SelectedViolation.CanCopy();
		}

		bool CanGoTo() {
			return _navigation.CanGoTo();
		}

		bool CanHide() {
			if (SelectedViolation == null)
				return false;

			return SelectedViolation.CanHide();
		}

		bool CanHideMessageType() {
			if (SelectedViolation == null)
				return false;

			return SelectedViolation.CanHideAllOfType();
		}

		bool CanNavigate() {
			if (SelectedViolation == null)
				return false;

			return SelectedViolation.CanNavigate();
		}

		bool CanShowAcknowledges() {
			return AcknowledgeMessages.Any();
		}

		bool CanShowErrors() {
			return ErrorMessages.Any();
		}

		bool CanShowInfos() {
			return InfoMessages.Any();
		}

		bool CanShowUnknowns() {
			return UnknownMessages.Any();
		}

		bool CanShowWarnings() {
			return WarningMessages.Any();
		}

		/// <summary>
		/// DisplayedMessages is emptied too, so nothing is displayed until a Show method runs
		/// again.
		/// </summary>
		void Clear() {
			DisplayedMessages.Clear();
			AcknowledgeMessages.Clear();
			InfoMessages.Clear();
			WarningMessages.Clear();
			ErrorMessages.Clear();
			UnknownMessages.Clear();

			AcknowledgementSelected = false;
		}

		void Copy() {
			SelectedViolation?.Copy();
		}

		void GoTo() {
			_navigation.GoTo();
		}

		/// <summary>
		/// Only visible errors are checked, since hidden ones sit in AcknowledgeMessages. The
		/// result is true when any of them reports errors through its selection strategy.
		/// </summary>
		public bool HasUnhandledErrors() {
			return ErrorMessages.Any(message => message.HasErrors());
		}

		/// <summary>
		/// After hiding, the acknowledged list is shown whenever it has entries; otherwise the
		/// usual severity-ordered selection applies.
		/// </summary>
		void Hide() {
			SelectedViolation?.Hide();
			RefreshInternal();

			if (CanShowAcknowledges()) {
				ShowAcknowledges();
				return;
			}

			SetSelection();
		}

		/// <summary>
		/// Follows the same steps as Hide, after calling HideAllOfType on the selected message.
		/// </summary>
		void HideMessageType() {
			SelectedViolation?.HideAllOfType();
			RefreshInternal();

			if (CanShowAcknowledges()) {
				ShowAcknowledges();
				return;
			}

			SetSelection();
		}

		void Navigate() {
			// The owner is closed through the navigation interface after navigating, even when
			// nothing was selected.
			SelectedViolation?.Navigate();
			_navigation.Close();
		}

		/// <summary>
		/// Runs the base refresh first and then rebuilds the lists; unlike OnUpdated, it does not
		/// pick a list to display.
		/// </summary>
		public override void Refresh() {
			base.Refresh();
			RefreshInternal();
		}

		void RefreshCommands() {
			NavigateCommand.RaiseCanExecuteChanged();
			GoToCommand.RaiseCanExecuteChanged();
			AutoCorrectionCommand.RaiseCanExecuteChanged();
			HideMessageTypeCommand.RaiseCanExecuteChanged();
			HideSingleMessageCommand.RaiseCanExecuteChanged();
			CopyCommand.RaiseCanExecuteChanged();

			ShowAcknowledgeMessagesCommand.RaiseCanExecuteChanged();
			ShowInfoMessagesCommand.RaiseCanExecuteChanged();
			ShowWarningMessagesCommand.RaiseCanExecuteChanged();
			ShowErrorMessagesCommand.RaiseCanExecuteChanged();
			ShowUnknownMessagesCommand.RaiseCanExecuteChanged();
			DeleteMessageCommand.RaiseCanExecuteChanged();
		}

		void RefreshInternal() {
			// Removing the handler before adding it keeps at most one subscription from this
			// instance, since this runs on every rebuild. It also reattaches the handler after
			// Reset.
			_loader.Updated -= OnUpdated;
			_loader.Updated += OnUpdated;

			Clear();

			// The messages are materialised once, so every filter below works on the same wrapper
			// instances.
			var messages = _loader.GetMessages().Select(m => new MessageViewModel(m)).ToList();

			// Hidden messages go to the acknowledged list whatever their type, and the other lists
			// take only visible ones. Both "Error" and "UnobtrusiveError" land in ErrorMessages,
			// and a visible message with any other type string ends up in no list. For example, a
			// hidden "Warning" appears only in AcknowledgeMessages.
			AcknowledgeMessages.AddRange(messages.Where(r => r.IsHidden));
			InfoMessages.AddRange(messages.Where(r => r.MessageType == "Info" && !r.IsHidden));
			WarningMessages.AddRange(messages.Where(r => r.MessageType == "Warning" && !r.IsHidden));
			ErrorMessages.AddRange(messages.Where(r => (r.MessageType == "Error" || r.MessageType == "UnobtrusiveError") && !r.IsHidden));
			UnknownMessages.AddRange(messages.Where(r => r.MessageType == "Unknown" && !r.IsHidden));

			OnPropertyChanged(nameof(AcknowledgeMessages));
			OnPropertyChanged(nameof(InfoMessages));
			OnPropertyChanged(nameof(WarningMessages));
			OnPropertyChanged(nameof(ErrorMessages));
			OnPropertyChanged(nameof(UnknownMessages));

			RefreshCommands();
		}

		/// <summary>
		/// This is the loader-driven rebuild; unlike Refresh, it also picks a list to display and
		/// reports a change to HasViolations.
		/// </summary>
		void OnUpdated(object sender, EventArgs e) {
			RefreshInternal();
			SetSelection();
			
			OnPropertyChanged(nameof(HasViolations));
		}

		public override void Reset() {
			base.Reset();

			// Detaches from the loader; the next RefreshInternal attaches again.
			_loader.Updated -= OnUpdated;
		}

		/// <summary>
		/// The priority is errors, then warnings, infos, unknowns and finally acknowledged
		/// messages. If every list is empty, DisplayedMessages stays empty, as the preceding
		/// rebuild left it.
		/// </summary>
		void SetSelection() {
			if (CanShowErrors()) {
				ShowErrors();
				return;
			}

			if (CanShowWarnings()) {
				ShowWarnings();
				return;
			}

			if (CanShowInfos()) {
				ShowInfos();
				return;
			}

			if (CanShowUnknowns()) {
				ShowUnknowns();
				return;
			}

			if (CanShowAcknowledges())
				ShowAcknowledges();
		}

		/// <summary>
		/// This is the only Show method that marks the acknowledged list as selected.
		/// </summary>
		void ShowAcknowledges() {
			DisplayedMessages.Clear();
			DisplayedMessages.AddRange(AcknowledgeMessages);

			OnPropertyChanged(nameof(DisplayedMessages));

			AcknowledgementSelected = true;
		}

		void ShowErrors() {
			DisplayedMessages.Clear();
			DisplayedMessages.AddRange(ErrorMessages);

			OnPropertyChanged(nameof(DisplayedMessages));
		}

		void ShowInfos() {
			DisplayedMessages.Clear();
			DisplayedMessages.AddRange(InfoMessages);

			OnPropertyChanged(nameof(DisplayedMessages));
		}

		void ShowUnknowns() {
			DisplayedMessages.Clear();
			DisplayedMessages.AddRange(UnknownMessages);

			OnPropertyChanged(nameof(DisplayedMessages));
		}

		void ShowWarnings() {
			DisplayedMessages.Clear();
			DisplayedMessages.AddRange(WarningMessages);

			OnPropertyChanged(nameof(DisplayedMessages));
		}
	}
}
