/*
 * Adapts a plugin's PopupDefinition to the popup framework. The title is looked up through the
 * plugin repository in the current culture, the content is passed through, and each of the five
 * framework commands (OK, Cancel, Yes, No, Close) is forwarded to the definition's matching
 * command. OK, Yes and Close first await the definition's optional ValidateAsync and act only if
 * it returns true; while it runs, IsValidating disables those three. Footer buttons come from the
 * Buttons flags, and custom commands go on the right when no standard button is requested and on
 * the left otherwise.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using Cyravex.Base.Locale;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups.ViewModels;

internal class WrapperPopupViewModel : BasePopupViewModel
{
    /// <summary>
    /// These are taken from the definition and any of them may be null. A null command makes the
    /// matching framework command report CanExecute false.
    /// </summary>
    private readonly ICommand _cancelCommand;

    private readonly ICommand _closeCommand;

    private readonly PopupDefinition _definition;

    private readonly ICommand _noCommand;

    private readonly ICommand _okCommand;

    private readonly ICommand _yesCommand;

    /// <summary>
    /// While this is true, OK, Yes and Close report CanExecute false. Cancel and No stay available,
    /// so the user can still back out during validation.
    /// </summary>
    private bool _isValidating;

    public WrapperPopupViewModel(PopupDefinition definition)
    {
        _definition = definition;
        // Both services come from the global ServiceLocator, so it must be configured before this
        // constructor runs.
        IPluginRepository instance = ServiceLocator.Current.GetInstance<IPluginRepository>();
        ILocaleAppComponent instance2 = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
        Title = instance.GetText(definition.TitleTextId, instance2.CurrentCulture);
        WrappedContent = definition.Content;
        _okCommand = definition.OkCommand;
        _cancelCommand = definition.CancelCommand;
        _yesCommand = definition.YesCommand;
        _noCommand = definition.NoCommand;
        _closeCommand = definition.CloseCommand;
        AddHandler(_okCommand);
        AddHandler(_cancelCommand);
        AddHandler(_closeCommand);
        AddHandler(_yesCommand);
        AddHandler(_noCommand);
        Position = PopupPositionsHelper.GetPosition(definition);
        SetHeaderButtonVisibility(definition.HeaderButtons);
        // Standard buttons are produced in the order Cancel, Ok, Close, No, Yes, and are reversed
        // here. Example: flags Ok and Cancel with Ok as the default give Ok (default) first, then
        // Cancel.
        RightButtons = new ObservableCollection<CommandButtonViewModel>(GetButtonViewModels(definition.Buttons, definition.DefaultButton).Reverse());
        // With no standard buttons, the empty collection built above is replaced by the custom
        // buttons and LeftButtons stays null. Otherwise the custom buttons go to LeftButtons.
        if (definition.Buttons == PopupFooterButtons.None)
        {
            RightButtons = new ObservableCollection<CommandButtonViewModel>(GetCustomButtonViewModels(definition.CustomCommands));
        }
        else
        {
            LeftButtons = new ObservableCollection<CommandButtonViewModel>(GetCustomButtonViewModels(definition.CustomCommands));
        }
        // Content must not be null here. Two popups wrapping content of the same type get the same
        // Identifier.
        Identifier = definition.Content.GetType().AssemblyQualifiedName;
    }

    public override string Identifier { get; }

    public bool IsCloseButtonVisible { get; private set; }

    public bool IsValidating
    {
        get
        {
            return _isValidating;
        }
        set
        {
            // The equality check skips the notification and command refresh when the value is set
            // again unchanged.
            if (_isValidating != value)
            {
                _isValidating = value;
                OnPropertyChanged("IsValidating");
                RefreshCommands();
            }
        }
    }

    public ObservableCollection<CommandButtonViewModel> LeftButtons { get; set; }

    public PopupPositions Position { get; }

    public ObservableCollection<CommandButtonViewModel> RightButtons { get; }

    public string Title { get; }

    public object WrappedContent { get; }

    private void AddHandler(ICommand command)
    {
        if (command != null)
        {
            // The subscription is weak, so a wrapped command that outlives the popup does not keep
            // this view model alive.
            WeakEventManager<ICommand, EventArgs>.AddHandler(command, "CanExecuteChanged", OnCanExecuteChanged);
        }
    }

    private IEnumerable<CommandButtonViewModel> GetButtonViewModels(PopupFooterButtons source, PopupFooterButton defaultButton)
    {
        if (source.HasFlag(PopupFooterButtons.Cancel))
        {
            // Each button binds the inherited framework command rather than the wrapped one, so
            // clicks pass through the overrides below, including validation.
            yield return new CommandButtonViewModel(CancelCommand, "Button.Cancel", defaultButton == PopupFooterButton.Cancel);
        }
        if (source.HasFlag(PopupFooterButtons.Ok))
        {
            yield return new CommandButtonViewModel(OkCommand, "Button.Ok", defaultButton == PopupFooterButton.Ok);
        }
        if (source.HasFlag(PopupFooterButtons.Close))
        {
            yield return new CommandButtonViewModel(CloseCommand, "Button.Close", defaultButton == PopupFooterButton.Close);
        }
        if (source.HasFlag(PopupFooterButtons.No))
        {
            yield return new CommandButtonViewModel(NoCommand, "Button.No", defaultButton == PopupFooterButton.No);
        }
        if (source.HasFlag(PopupFooterButtons.Yes))
        {
            yield return new CommandButtonViewModel(YesCommand, "Button.Yes", defaultButton == PopupFooterButton.Yes);
        }
    }

    private static IEnumerable<CommandButtonViewModel> GetCustomButtonViewModels(IEnumerable<CustomCommandDefinition> definitionCustomCommands)
    {
        // Custom buttons keep the definition's order and are never marked as the default.
        return from definition in definitionCustomCommands
               select new CommandButtonViewModel(definition);
    }

    protected override bool OnCancelCommandCanExecute()
    {
        return _cancelCommand?.CanExecute(null) ?? false;
    }

    protected override void OnCancelCommandExecute()
    {
        base.OnCancelCommandExecute();
        _cancelCommand?.Execute(null);
    }

    private void OnCanExecuteChanged(object sender, EventArgs e)
    {
        // A change in any wrapped command's CanExecute re-evaluates all the framework commands,
        // not just the one that changed.
        RefreshCommands();
    }

    protected override bool OnCloseCommandCanExecute()
    {
        if (!IsValidating)
        {
            return _closeCommand?.CanExecute(null) ?? false;
        }
        return false;
    }

    /// <summary>
    /// Because this is async void and nothing awaits it, exceptions from validation or from the
    /// commands are logged here instead of propagating. If validation returns false, neither the
    /// base handling nor the wrapped command runs.
    /// </summary>
    protected override async void OnCloseCommandExecute()
    {
        try
        {
            if (await Validate())
            {
                base.OnCloseCommandExecute();
                _closeCommand?.Execute(null);
            }
        }
        catch (Exception exObj)
        {
            GLog.Error(exObj);
        }
    }

    protected override bool OnNoCommandCanExecute()
    {
        return _noCommand?.CanExecute(null) ?? false;
    }

    protected override void OnNoCommandExecute()
    {
        base.OnNoCommandExecute();
        _noCommand?.Execute(null);
    }

    protected override bool OnOkCommandCanExecute()
    {
        if (!IsValidating)
        {
            return _okCommand?.CanExecute(null) ?? false;
        }
        return false;
    }

    /// <summary>
    /// This follows the same pattern as Close: the base handling and then the wrapped OK command
    /// run only after validation succeeds.
    /// </summary>
    protected override async void OnOkCommandExecute()
    {
        try
        {
            if (await Validate())
            {
                base.OnOkCommandExecute();
                _okCommand?.Execute(null);
            }
        }
        catch (Exception exObj)
        {
            GLog.Error(exObj);
        }
    }

    protected override bool OnYesCommandCanExecute()
    {
        if (!IsValidating)
        {
            return _yesCommand?.CanExecute(null) ?? false;
        }
        return false;
    }

    /// <summary>
    /// Like OK and Close, Yes is disabled during validation. It waits for validation
    /// before acting.
    /// </summary>
    protected override async void OnYesCommandExecute()
    {
        try
        {
            if (await Validate())
            {
                base.OnYesCommandExecute();
                _yesCommand?.Execute(null);
            }
        }
        catch (Exception exObj)
        {
            GLog.Error(exObj);
        }
    }

    private void SetHeaderButtonVisibility(PopupHeaderButtons headerButtons)
    {
        // Any header-button value other than None shows the close button.
        IsCloseButtonVisible = headerButtons != PopupHeaderButtons.None;
    }

    private async Task<bool> Validate()
    {
        // Without a validator, OK, Yes and Close proceed at once and IsValidating never changes.
        if (_definition.ValidateAsync == null)
        {
            return true;
        }
        // IsValidating is set before the await so the guarded commands stay disabled for the whole
        // validation.
        IsValidating = true;
        bool result = await _definition.ValidateAsync();
        IsValidating = false;
        return result;
    }
}
