/*
 * Button that shows the rule-check status of a bound Identifiable (or Module) as an icon and a
 * status text, and opens a rules popup when clicked. Outside design mode the constructor resolves
 * a text provider, a violation receiver and a popup service, then subscribes to culture changes,
 * violation events and change-tracking notifications, and each of these leads into
 * UpdateViolations. UpdateViolations writes the status text, maps the receiver's check-state
 * string to a RuleIconType, picks an icon resource, and refreshes the popup's list while one is
 * open. Template parts are looked up in OnApplyTemplate; updates before that leave the visual
 * parts untouched. Unloading detaches the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Cyravex.DesignPatterns;
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.ViewModels;
using Cyravex.Base.Ui;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Text;
using Cyravex.Windows.Controls.Icons;
using Cyravex.Windows.Prism.Popup;

using Microsoft.Practices.Prism.Commands;
using Cyravex.Rule;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Views
{
	public class RuleIconControl : Button
	{
		#region DependencyProperties

		/// <summary>
		/// Only consulted for the None state: when false, the icon is collapsed instead of showing
		/// the Ok image.
		/// </summary>
		public static readonly DependencyProperty DisplayNoViolationProperty = DependencyProperty.Register("DisplayNoViolation",
		  typeof( bool ),
		  typeof( RuleIconControl ),
		  new PropertyMetadata( true ) );

		public static readonly DependencyProperty ModeProperty = DependencyProperty.Register("Mode",
			typeof( VisualizationMode ),
			typeof( RuleIconControl ),
			new PropertyMetadata( VisualizationMode.OnlyIcon ) );

		public static readonly DependencyProperty IconSizeProperty = DependencyProperty.Register("IconSize",
			typeof( IconSizes ),
			typeof( RuleIconControl ),
			new PropertyMetadata( IconSizes.Normal ) );

		/// <summary>
		/// Identifiable and Module share one change callback, so a change to either refreshes the
		/// command's CanExecute and the displayed status.
		/// </summary>
		public static readonly DependencyProperty IdentifiableProperty = DependencyProperty.Register("Identifiable",
			typeof( Identifiable ),
			typeof( RuleIconControl ),
			new PropertyMetadata( null, OnIdentifiableChanged ) );

		public static readonly DependencyProperty ShowDeviceNameProperty = DependencyProperty.Register("ShowDeviceName",
			typeof( bool ),
			typeof( RuleIconControl ),
			new PropertyMetadata( false ) );

		public static readonly DependencyProperty OverrideIconProperty = DependencyProperty.Register(nameof(OverrideIcon),
			typeof(object),
			typeof(RuleIconControl),
			new PropertyMetadata(default(object)));

		public static readonly DependencyProperty ModuleProperty = DependencyProperty.Register("Module",
			typeof( Identifiable ),
			typeof( RuleIconControl ),
			new PropertyMetadata( null, OnIdentifiableChanged ) );

		#endregion

		#region Fields

		/// <summary>
		/// Text key whose value follows the violation count in the status text.
		/// </summary>
		private const string MessageTextId = "RVV.Window.Messages";
		private const string SuccessResourceName = "Success";
		private const string OkResourceName = "Ok";
		private const string InfoResourceName = "Info";
		private const string WarningResourceName = "Warning";
		private const string UnknownResourceName = "Unknown";
		private const string WaitingResourceName = "Waiting";
		private const string InconclusiveResourceName = "Inconclusive";
		private const string ErrorResourceName = "Error";
		private const string CalculationErrorResourceName = "CalculationError";
		/// <summary>
		/// Check-state strings returned by the violation receiver; ConvertIconEnum and UpdateIcon
		/// compare against them.
		/// </summary>
		private const string InfoState = "Info";
		private const string WarningState = "Warning";
		private const string InconclusiveState = "Inconclusive";
		private const string UnknownState = "Unknown";
		private const string UnobtrusiveErrorState = "UnobtrusiveError";
		private const string ErrorState = "Error";
		private const string CalculationErrorState = "CalculationError";
		private const string PendingState = "Pending";
		private readonly ChangeTrackingWrapper _changeTracker;
		private readonly ITextProvider<string> _textProvider;
		private readonly IViolationReceiver _violationReceiver;
		private SvgIcon _iconControl;
		/// <summary>
		/// Tracks whether the pending storyboard is running, so SetIsBusy only starts or stops it
		/// on a real change.
		/// </summary>
		private bool _isBusy;
		private ContentControl _overrideIconControl;
		private RuleIconType _ruleState;
		private TextBlock _ruleTextBlock;
		private Storyboard _storyboard;
		private readonly IPopupService _popupService;
		/// <summary>
		/// Non-null only while a popup opened by this control is showing; set in
		/// OnShowRulesCommandExecute and cleared when the popup closes.
		/// </summary>
		private RulesPopupViewModel _presenter;

		#endregion

		#region Constructors
		static RuleIconControl()
		{
			// Makes the control pick up its default style, whose template must supply the PART_
			// elements read in OnApplyTemplate.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(RuleIconControl), new FrameworkPropertyMetadata(typeof(RuleIconControl)));
		}

		public RuleIconControl()
		{
			// In design mode nothing is resolved, so the services and the change tracker stay null
			// and the members using them either check for null or return null.
			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				var serviceLocator = Cyravex.ServiceLocation.ServiceLocator.Current;
				_textProvider = serviceLocator.GetInstance<ITextProvider<string>>();
				_textProvider.TextChanged += OnCurrentCultureChanged;
				_violationReceiver = serviceLocator.GetInstance<IViolationReceiver>();
				_violationReceiver.RuleConstraintViolationsRaised += OnViolationsChanged;
				_popupService = serviceLocator.GetInstance<IPopupService>();

				// Any change-tracking notification re-runs UpdateViolations.
				_changeTracker = new ChangeTrackingWrapper(serviceLocator.GetInstance<IChangeTrackingService>(), UpdateViolations);
				Unloaded += RuleIconView_Unloaded;
				IsVisibleChanged += OnIsVisibleChanged;
				Command = new DelegateCommand(OnShowRulesCommandExecute, OnShowRulesCommandCanExecute);
			}
		}
		#endregion

		#region Properties

		public bool DisplayNoViolation
		{
			get { return (bool)GetValue(DisplayNoViolationProperty); }
			set { SetValue(DisplayNoViolationProperty, value); }
		}

		public IconSizes IconSize
		{
			get { return (IconSizes)GetValue(IconSizeProperty); }
			set { SetValue(IconSizeProperty, value); }
		}

		public Identifiable Identifiable
		{
			get { return (Identifiable)GetValue(IdentifiableProperty); }
			set { SetValue(IdentifiableProperty, value); }
		}

		/// <summary>
		/// The element whose rules are checked: Identifiable when set, otherwise Module.
		/// </summary>
		private Identifiable IdentifiableToCheck => Identifiable ?? Module;

		public VisualizationMode Mode
		{
			get { return (VisualizationMode)GetValue(ModeProperty); }
			set { SetValue(ModeProperty, value); }
		}

		public Identifiable Module
		{
			get { return (Identifiable)GetValue(ModuleProperty); }
			set { SetValue(ModuleProperty, value); }
		}

		/// <summary>
		/// Module is passed as a separate scope only when Identifiable is also set; with only
		/// Module set, IdentifiableToCheck is the Module and this is null.
		/// </summary>
		private Identifiable ModuleToCheck => Identifiable != null ? Module : null;

		public object OverrideIcon
		{
			get { return (object)GetValue(OverrideIconProperty); }
			set { SetValue(OverrideIconProperty, value); }
		}

		private RuleIconType RuleState
		{
			get { return _ruleState; }
			// UpdateViolations writes the status text before assigning this, so a None state
			// erases the text it just wrote.
			set
			{
				_ruleState = value;

				if(_ruleTextBlock is null)
				{
					return;
				}

				if(_ruleState == RuleIconType.None)
				{
					_ruleTextBlock.Text = null;
				}
			}
		}

		public bool ShowDeviceName
		{
			get { return (bool)GetValue(ShowDeviceNameProperty); }
			set { SetValue(ShowDeviceNameProperty, value); }
		}
		#endregion

		/// <summary>
		/// Error and UnobtrusiveError both map to Error and null maps to None; any other string,
		/// including Pending, falls through to Success, so UpdateIcon checks Pending against the
		/// raw string first.
		/// </summary>
		private RuleIconType ConvertIconEnum(string state)
		{
			switch (state)
			{
				case ErrorState:
				case UnobtrusiveErrorState:
					return RuleIconType.Error;
				case InfoState:
					return RuleIconType.Info;
				case WarningState:
					return RuleIconType.Warning;
				case InconclusiveState:
					return RuleIconType.Inconclusive;
				case UnknownState:
					return RuleIconType.Unknown;
				case CalculationErrorState:
					return RuleIconType.CalculationError;
				case null:
					return RuleIconType.None;
			}

			return RuleIconType.Success;
		}

		private string GetIdentifiableCheckState()
		{
			// Without a receiver this yields null, which ConvertIconEnum turns into None.
			return _violationReceiver?.GetIdentifiableCheckState(IdentifiableToCheck, ModuleToCheck);
		}

		public override void OnApplyTemplate()
		{
			// The template must contain PART_RuleIcon with a PART_PendingAnimation resource, since
			// FindResource is called on it directly.
			_ruleTextBlock = (TextBlock)Template.FindName("PART_RuleText", this);
			_iconControl = (SvgIcon)Template.FindName("PART_RuleIcon", this);
			_storyboard = (Storyboard)_iconControl.FindResource("PART_PendingAnimation");
			_overrideIconControl = (ContentControl)Template.FindName("PART_OverrideIcon", this);

			// Has an effect only if _isBusy was left true, for instance when the template is
			// applied again; afterwards the first real update runs.
			SetIsBusy(false);
			UpdateViolations();
		}

		private void OnCurrentCultureChanged(CultureInfo obj)
		{
			UpdateViolations();
		}

		private static void OnIdentifiableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((RuleIconControl)d).OnIdentifiableChanged();
		}

		private void OnIdentifiableChanged()
		{
			(Command as DelegateCommand)?.RaiseCanExecuteChanged();
			UpdateViolations();
		}

		private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
		{
			// Stops the pending animation while hidden; it starts again only through a later
			// update that reports Pending.
			if (!IsVisible)
			{
				SetIsBusy(false);
			}
		}

		private bool OnShowRulesCommandCanExecute()
		{
			// Either property is enough, which is why OnIdentifiableChanged raises
			// CanExecuteChanged for both.
			return Identifiable != null || Module != null;
		}

		private void OnShowRulesCommandExecute()
		{
			_presenter = new RulesPopupViewModel(_popupService)
			{
				OpenReason = RulesPopupOpenReason.UserInput
			};

			_presenter.Closed += OnViolationsPopupClosed;
			// Unloaded removes this handler; for a standard event, removing and re-adding attaches
			// it again without leaving two copies.
			_violationReceiver.RuleConstraintViolationsRaised -= OnViolationsChanged;
			_violationReceiver.RuleConstraintViolationsRaised += OnViolationsChanged;

			// With no receiver or a null result the popup gets an empty list.
			var currentViolations = _violationReceiver?.GetRuleConstraintViolations(IdentifiableToCheck, ModuleToCheck)
				?? [];

			_presenter.RefreshViolations(IdentifiableToCheck, currentViolations);
			_presenter.Show();
		}

		private void OnViolationsPopupClosed(BasePopupViewModel sender, PopupCloseStates state, object args)
		{
			// Clearing the presenter stops UpdateViolations from refreshing a closed popup.
			_presenter.Closed -= OnViolationsPopupClosed;
			_presenter = null;
		}

		private void OnViolationsChanged(IEnumerable<RuleConstraintViolation> obj)
		{
			// The violation event may arrive on another thread, so the update is queued to the UI
			// dispatcher; the event's argument is ignored and the control re-queries the receiver.
			if (!Dispatcher.CheckAccess())
			{
				Dispatcher.BeginInvoke(new Action(UpdateViolations), Array.Empty<object>());
				return;
			}

			UpdateViolations();
		}

		private void RuleIconView_Unloaded(object sender, RoutedEventArgs e)
		{
			if (_textProvider != null)
			{
				_textProvider.TextChanged -= OnCurrentCultureChanged;
			}

			if (_violationReceiver != null)
			{
				_violationReceiver.RuleConstraintViolationsRaised -= OnViolationsChanged;
			}

			_changeTracker?.Unregister();
		}

		private void SetIsBusy(bool value)
		{
			// Before the template is applied there is no storyboard, and _isBusy stays unchanged.
			if (_storyboard is null)
			{
				return;
			}

			if (_isBusy == value)
			{
				return;
			}

			_isBusy = value;
			if (value)
			{
				_storyboard.Begin();
				return;
			}

			_storyboard.Stop();
			// Replaces the render transform with a zero-angle rotation so the icon is shown
			// upright after the animation stops.
			_iconControl.RenderTransform = new RotateTransform
			{
				Angle = 0d
			};
		}

		private void SetRuleStatusText(string value)
		{
			if (_ruleTextBlock is null)
			{
				return;
			}

			_ruleTextBlock.Text = value;
		}

		private void UpdateIcon(string state)
		{
			if (_iconControl == null)
			{
				return;
			}

			// An override icon always wins: the rule icon is hidden whatever the state, and the
			// busy animation is left as it is.
			if (OverrideIcon != null)
			{
				_overrideIconControl.Visibility = Visibility.Visible;
				_iconControl.Visibility = Visibility.Collapsed;
				return;
			}

			_overrideIconControl.Visibility = Visibility.Collapsed;
			_iconControl.Visibility = Visibility.Visible;

			// Pending is tested on the raw string because RuleIconType has no pending value; for
			// example "Pending" converts to Success yet shows the Waiting image and starts the
			// animation.
			var isPendingState = state == PendingState;
			SetIsBusy(isPendingState);
			if (isPendingState)
			{
				_iconControl.IconSource = (BitmapImage)Application.Current.FindResource(WaitingResourceName);
				return;
			}

			if (RuleState == RuleIconType.Error)
			{
				_iconControl.IconSource = (BitmapImage)Application.Current.FindResource(ErrorResourceName);
				return;
			}

			if (RuleState == RuleIconType.Warning)
			{
				_iconControl.IconSource = (BitmapImage)Application.Current.FindResource(WarningResourceName);
				return;
			}

			if (RuleState == RuleIconType.Info)
			{
				_iconControl.IconSource = (BitmapImage)Application.Current.FindResource(InfoResourceName);
				return;
			}

			// None means there is no check state, which shows the Ok image; unlisted states such
			// as Success get the Success image in the final else.
			if (RuleState == RuleIconType.None)
			{
				_iconControl.IconSource = (BitmapImage)Application.Current.FindResource(OkResourceName);
				if (!DisplayNoViolation)
				{
					_iconControl.Visibility = Visibility.Collapsed;
				}
			} else if (RuleState == RuleIconType.CalculationError)
			{
				_iconControl.IconSource = (BitmapImage)Application.Current.FindResource(CalculationErrorResourceName);
			} else if (RuleState == RuleIconType.Inconclusive)
			{
				_iconControl.IconSource = (BitmapImage)Application.Current.FindResource(InconclusiveResourceName);
			} else if (RuleState == RuleIconType.Unknown)
			{
				_iconControl.IconSource = (BitmapImage)Application.Current.FindResource(UnknownResourceName);
			}
			else
			{
				_iconControl.IconSource = (BitmapImage)Application.Current.FindResource(SuccessResourceName);
			}
		}

		private void UpdateViolations()
		{
			// Keeps an open popup's list in step with every refresh trigger.
			if(_presenter is not null)
			{
				var currentViolations = _violationReceiver?.GetRuleConstraintViolations(IdentifiableToCheck, ModuleToCheck)
					?? [];

				_presenter.RefreshViolations(IdentifiableToCheck, currentViolations);
			}

			if (ShowDeviceName)
			{
				// Returning here skips the icon update too, so with ShowDeviceName set and only
				// Module bound the icon keeps its previous state.
				if (Identifiable is null)
				{
					return;
				}

				SetRuleStatusText(Identifiable.Name);
			}
			else
			{
				if(null == Identifiable && null == Module)
				{
					return;
				}

				var message = _textProvider?.GetText(MessageTextId) ?? string.Empty;
				// With three violations and a message text "Messages", the text reads "3
				// Messages"; with no receiver the count is 0.
				var violationCount = _violationReceiver?.GetRuleConstraintViolations(IdentifiableToCheck, ModuleToCheck)?.Count() ?? 0;
				SetRuleStatusText($"{violationCount} {message}");
			}

			var identifiableCheckState = GetIdentifiableCheckState();
			RuleState = ConvertIconEnum(identifiableCheckState);
			UpdateIcon(identifiableCheckState);
		}

		#region ChangeTrackingWrapper

		/// <summary>
		/// Adapter that lets a plain callback act as a change-tracking observer: attached when
		/// constructed, detached by Unregister, and each notification runs the callback, ignoring
		/// sender and argument.
		/// </summary>
		private sealed class ChangeTrackingWrapper : IObserver
		{
			#region Fields

			private readonly Action _callback;
			private readonly IChangeTrackingService _changeTracker;

			#endregion Fields

			#region Constructors

			public ChangeTrackingWrapper(IChangeTrackingService changeTracker, Action callback)
			{
				_changeTracker = changeTracker;
				_callback = callback;

				_changeTracker.Manager.Attach(this);
			}

			#endregion Constructors

			#region Methods

			public void Unregister()
			{
				_changeTracker.Manager.Detach(this);
			}

			public void ObserverSubjectUpdated(object sender, object arg)
			{
				_callback();
			}

			#endregion Methods
		}

		#endregion ChangeTrackingWrapper
	}
}
