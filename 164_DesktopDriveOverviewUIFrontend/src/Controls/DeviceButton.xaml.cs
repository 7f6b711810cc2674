/*
 * A user control built around an inner button named Btn and a popup named PopupToolbar. Its
 * dependency properties hold the content, style, a test id, visibility flags and several command
 * and parameter pairs. Clicking Btn marks the control checked, runs SingleClickCommand and, if
 * enabled, opens the popup after a short wait. Unchecking Btn closes the popup. The settings and
 * unassign buttons close the popup and then run their own command. OnApplyTemplate hides the
 * button's context menu unless IsContextMenuEnabled is set. No code in this file invokes the
 * delete and edit commands.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading.Tasks;

namespace Desktop.DriveOverview.UI.Frontend.Controls
{
  public partial class DeviceButton : UserControl
  {
    public static readonly DependencyProperty ButtonContentProperty =
      DependencyProperty.Register(nameof(ButtonContent), typeof(object), typeof(DeviceButton));
    public object ButtonContent
    {
      get { return this.GetValue(ButtonContentProperty); }
      set { this.SetValue(ButtonContentProperty, value); }
    }

    /// <summary>
    /// The default is looked up once, when the type's static fields are initialised. Every
    /// DeviceButton therefore shares that one object, and a later change to the resource entry does
    /// not reach it. If the key is absent, the default is null.
    /// </summary>
    public static readonly DependencyProperty ButtonStyleProperty =
        DependencyProperty.Register(nameof(ButtonStyle), typeof(object), typeof(DeviceButton),
                                    new PropertyMetadata(Application.Current.Resources["DeviceRadioButton"]));
    public object ButtonStyle
    {
      get { return this.GetValue(ButtonStyleProperty); }
      set { this.SetValue(ButtonStyleProperty, value); }
    }

    /// <summary>
    /// A plain string property that nothing in this code reads or writes.
    /// </summary>
    public static readonly DependencyProperty TstDeviceIdProperty =
      DependencyProperty.Register(nameof(TstDeviceId), typeof(string), typeof(DeviceButton));
    public string TstDeviceId
    {
      get { return this.GetValue(TstDeviceIdProperty) as string; }
      set { this.SetValue(TstDeviceIdProperty, value); }
    }

    // SingleClick Command
    public static readonly DependencyProperty SingleClickCommandProperty =
      DependencyProperty.Register(nameof(SingleClickCommand), typeof(ICommand), typeof(DeviceButton));
    /// <summary>
    /// Run by Btn_Click on every click, with SingleClickCommandParameter as both the CanExecute and
    /// the Execute argument.
    /// </summary>
    public ICommand SingleClickCommand
    {
      get { return GetValue(SingleClickCommandProperty) as ICommand; }
      set { SetValue(SingleClickCommandProperty, value); }
    }
    // SingleClick Command Parameter
    public static readonly DependencyProperty SingleClickCommandParameterProperty =
      DependencyProperty.Register(nameof(SingleClickCommandParameter), typeof(object), typeof(DeviceButton));
    public object SingleClickCommandParameter
    {
      get { return this.GetValue(SingleClickCommandParameterProperty); }
      set { this.SetValue(SingleClickCommandParameterProperty, value); }
    }

    // Delete Command
    public static readonly DependencyProperty DeleteCommandProperty =
      DependencyProperty.Register(nameof(DeleteCommand), typeof(ICommand), typeof(DeviceButton));
    public ICommand DeleteCommand
    {
      get { return GetValue(DeleteCommandProperty) as ICommand; }
      set { SetValue(DeleteCommandProperty, value); }
    }
    // Delete Command Parameter
    public static readonly DependencyProperty DeleteCommandParameterProperty =
      DependencyProperty.Register(nameof(DeleteCommandParameter), typeof(object), typeof(DeviceButton));
    public object DeleteCommandParameter
    {
      get { return this.GetValue(DeleteCommandParameterProperty); }
      set { this.SetValue(DeleteCommandParameterProperty, value); }
    }

    // Edit Command
    public static readonly DependencyProperty EditCommandProperty =
      DependencyProperty.Register(nameof(EditCommand), typeof(ICommand), typeof(DeviceButton));
    public ICommand EditCommand
    {
      get { return GetValue(EditCommandProperty) as ICommand; }
      set { SetValue(EditCommandProperty, value); }
    }
    // Edit Command Parameter
    public static readonly DependencyProperty EditCommandParameterProperty =
      DependencyProperty.Register(nameof(EditCommandParameter), typeof(object), typeof(DeviceButton));
    public object EditCommandParameter
    {
      get { return this.GetValue(EditCommandParameterProperty); }
      set { this.SetValue(EditCommandParameterProperty, value); }
    }

    // IsChecked
    public static readonly DependencyProperty IsCheckedProperty =
      DependencyProperty.Register(nameof(IsChecked), typeof(bool), typeof(DeviceButton), new PropertyMetadata(false));
    /// <summary>
    /// Defaults to false. Btn_Click can only set it to true; nothing in this file sets it back to
    /// false.
    /// </summary>
    public bool IsChecked
    {
      get { return (bool)this.GetValue(IsCheckedProperty); }
      set { this.SetValue(IsCheckedProperty, value); }
    }

    // PopupEnabled
    public static readonly DependencyProperty IsPopupEnabledProperty =
      DependencyProperty.Register(nameof(IsPopupEnabled), typeof(bool), typeof(DeviceButton), new PropertyMetadata(true));
    /// <summary>
    /// Defaults to true. When false, Btn_Click still checks the button and runs the command, but it
    /// never opens PopupToolbar.
    /// </summary>
    public bool IsPopupEnabled
    {
      get { return (bool)this.GetValue(IsPopupEnabledProperty); }
      set { this.SetValue(IsPopupEnabledProperty, value); }
    }

    // ContextMenuEnabled
    public static readonly DependencyProperty IsContextMenuEnabledProperty =
      DependencyProperty.Register(nameof(IsContextMenuEnabled), typeof(bool), typeof(DeviceButton), new PropertyMetadata(false));
    /// <summary>
    /// Read only in OnApplyTemplate, so a change made after the template is applied does not alter
    /// the menu through this code.
    /// </summary>
    public bool IsContextMenuEnabled
    {
      get { return (bool)this.GetValue(IsContextMenuEnabledProperty); }
      set { this.SetValue(IsContextMenuEnabledProperty, value); }
    }

    // Settings Command
    public static readonly DependencyProperty SettingsCommandProperty =
      DependencyProperty.Register(nameof(SettingsCommand), typeof(ICommand), typeof(DeviceButton));
    public ICommand SettingsCommand
    {
      get { return GetValue(SettingsCommandProperty) as ICommand; }
      set { SetValue(SettingsCommandProperty, value); }
    }
    // Settings Command Parameter
    public static readonly DependencyProperty SettingsCommandParameterProperty =
      DependencyProperty.Register(nameof(SettingsCommandParameter), typeof(object), typeof(DeviceButton));
    public object SettingsCommandParameter
    {
      get { return this.GetValue(SettingsCommandParameterProperty); }
      set { this.SetValue(SettingsCommandParameterProperty, value); }
    }

    // Settings Visible
    public static readonly DependencyProperty SettingsVisibleProperty =
      DependencyProperty.Register(nameof(SettingsVisible), typeof(bool), typeof(DeviceButton), new PropertyMetadata(false));
    /// <summary>
    /// SettingsVisible defaults to false, DeleteVisible to true and UnasignVisible to false. None
    /// of these three is read in this code-behind.
    /// </summary>
    public bool SettingsVisible
    {
      get { return (bool)GetValue(SettingsVisibleProperty); }
      set { SetValue(SettingsVisibleProperty, value); }
    }

    // Delete Visible
    public static readonly DependencyProperty DeleteVisibleProperty =
      DependencyProperty.Register(nameof(DeleteVisible), typeof(bool), typeof(DeviceButton), new PropertyMetadata(true));
    public bool DeleteVisible
    {
      get { return (bool)GetValue(DeleteVisibleProperty); }
      set { SetValue(DeleteVisibleProperty, value); }
    }

    // UnAsign Visible
    public static readonly DependencyProperty UnasignVisibleProperty =
      DependencyProperty.Register(nameof(UnasignVisible), typeof(bool), typeof(DeviceButton), new PropertyMetadata(false));
    public bool UnasignVisible
    {
      get { return (bool)GetValue(UnasignVisibleProperty); }
      set { SetValue(UnasignVisibleProperty, value); }
    }

    // Unasign Command
    public static readonly DependencyProperty UnasignCommandProperty =
      DependencyProperty.Register(nameof(UnasignCommand), typeof(ICommand), typeof(DeviceButton));
    public ICommand UnasignCommand
    {
      get { return GetValue(UnasignCommandProperty) as ICommand; }
      set { SetValue(UnasignCommandProperty, value); }
    }
    // Unasign Command Parameter
    public static readonly DependencyProperty UnasignCommandParameterProperty =
      DependencyProperty.Register(nameof(UnasignCommandParameter), typeof(object), typeof(DeviceButton));
    public object UnasignCommandParameter
    {
      get { return this.GetValue(UnasignCommandParameterProperty); }
      set { this.SetValue(UnasignCommandParameterProperty, value); }
    }

    /// <summary>
    /// The context menu check happens each time the template is applied. When menus are disabled,
    /// an empty ContextMenu is created if Btn has none, so there is always a menu whose Visibility
    /// can be set to Collapsed.
    /// </summary>
    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      if (!IsContextMenuEnabled)
      {
        if (Btn.ContextMenu == null)
          Btn.ContextMenu = new ContextMenu();
        Btn.ContextMenu.Visibility = Visibility.Collapsed;
      }
    }

    public DeviceButton()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// The order is: check, then command, then popup. For example, with IsChecked false, a runnable
    /// command and IsPopupEnabled true, one click sets IsChecked to true, executes the command,
    /// waits about 20 ms and then opens PopupToolbar. Because the method is async void, an
    /// exception thrown by the command or after the await is not returned to the caller.
    /// </summary>
    private async void Btn_Click(object sender, RoutedEventArgs e)
    {
      // A click on an already checked button leaves IsChecked as it is, but the command still runs
      // and the popup can still open.
      if (!this.IsChecked)
        this.IsChecked = true;

      // A missing command, or one whose CanExecute returns false, is skipped without any signal.
      if (this.SingleClickCommand != null && this.SingleClickCommand.CanExecute(this.SingleClickCommandParameter))
        this.SingleClickCommand.Execute(this.SingleClickCommandParameter);

      if (this.IsPopupEnabled)
      {
        // The handler yields here, so the popup opens only after the rest of the click handling
        // has run. The popup's state is checked again after the wait because it may have changed
        // in the meantime.
        await Task.Delay(20);
        if (!this.PopupToolbar.IsOpen)
          this.PopupToolbar.IsOpen = true;
      }
    }

    /// <summary>
    /// Handler for Btn's Unchecked event. It closes the toolbar so the popup does not stay open for
    /// a button that is no longer checked.
    /// </summary>
    private void Btn_Unchecked(object sender, RoutedEventArgs e)
    {
      if (this.PopupToolbar.IsOpen)
        this.PopupToolbar.IsOpen = false;
    }

    /// <summary>
    /// The popup is closed before the command is considered, so it shuts even when SettingsCommand
    /// is null or refuses to run.
    /// </summary>
    private void SettingsButton_Click(object sender, RoutedEventArgs e)
    {
      this.PopupToolbar.IsOpen = false;

      if (this.SettingsCommand != null && this.SettingsCommand.CanExecute(this.SettingsCommandParameter))
        this.SettingsCommand.Execute(this.SettingsCommandParameter);
    }

    /// <summary>
    /// Same pattern as the settings button: close PopupToolbar first, then run UnasignCommand with
    /// its parameter only if it exists and CanExecute allows it.
    /// </summary>
    private void UnasignButton_Click(object sender, RoutedEventArgs e)
    {
      this.PopupToolbar.IsOpen = false;

      if (this.UnasignCommand != null && this.UnasignCommand.CanExecute(this.UnasignCommandParameter))
        this.UnasignCommand.Execute(this.UnasignCommandParameter);
    }
  }
}
