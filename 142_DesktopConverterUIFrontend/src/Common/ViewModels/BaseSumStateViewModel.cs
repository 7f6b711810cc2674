/*
 * Turns a controller's summed state information into bindable icons, a state text and visibility
 * flags for a view. Initialize attaches OnSumStateInformationChanged to the controller's
 * SumStateInformationChanged event and only then starts the controller, so a change raised while
 * the controller starts already reaches the handler. On each change the handler resets the flags
 * and then takes one of three paths. A pending state clears the icons, and an error shows the bug
 * icon. Otherwise the status icon, the result icon and text and, when relevant, a detail icon are
 * set. Derived classes create it and may extend the virtual handler and lifecycle methods.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Converter.UI.Frontend.Common.ViewModels;

public class BaseSumStateViewModel : BindableBase, IViewModel
{
    /// <summary>
    /// May be null; the change handler then does nothing and DeviceID yields null, while Initialize
    /// and Deinitialize call it directly.
    /// </summary>
    private readonly BaseSumStateController _controller;
    private string _dimensioningState;
    private bool _bugIconIsVisible;
    private bool _statusIconIsVisible;
    private bool _detailStatusIconIsVisible;
    /// <summary>
    /// Icon fields start as empty bitmaps rather than null, and the handler assigns empty bitmaps
    /// again to blank an icon.
    /// </summary>
    private ImageSource _dimensioningStateIcon = new BitmapImage();
    private ImageSource _detailDimensioningStateIcon = new BitmapImage();
    private readonly ISizerDesktopGlobalization _globalization;
    private bool _dimensioningStateIsError;
    private ImageSource _bugIcon = new BitmapImage();

    public ImageSource BugIcon
    {
        get => _bugIcon;
        private set => SetProperty(ref _bugIcon, value);
    }

    protected BaseSumStateViewModel(BaseSumStateController controller, ISizerDesktopGlobalization globalization)
    {
        _controller = controller;
        _bugIconIsVisible = false;
        _statusIconIsVisible = false;
        _detailStatusIconIsVisible = false;
        _globalization = globalization;
        _dimensioningStateIsError = false;
    }

    protected virtual void OnSumStateInformationChanged(object sender, EventArgs e)
    {
        if (_controller == null)
        {
            return;
        }

        // Flags are cleared on every change so a previous state does not carry over; for example,
        // after an error followed by a valid result, BugIconIsVisible goes back to false.
        BugIconIsVisible = false;
        StatusIconIsVisible = false;
        DimensioningStateIsError = false;

        // Pending is checked before ErrorOccurred, so a pending state shows no icons even when an
        // error is also flagged.
        if (_controller.SumStateInformation.Pending)
        {
            DimensioningStateIcon = new BitmapImage();
            DetailDimensioningStateIcon = new BitmapImage();
            return;
        }

        if (_controller.SumStateInformation.ErrorOccurred)
        {
            BugIconIsVisible = true;
            DetailDimensioningStateIcon = new BitmapImage();
            DetailDimensioningStateIcon = new BitmapImage();
            // The bug picture is looked up with the invariant culture, so it is the same in every
            // UI language.
            BugIcon = _globalization.GetTranslatedPicture("ID_iconBug", System.Globalization.CultureInfo.InvariantCulture);
        }
        else
        {
            StatusIconIsVisible = true;
            // Only a validation result of exactly Error marks the state as an error; any other
            // result leaves the flag false.
            DimensioningStateIsError = _controller.SumStateInformation.ConverterValidationResult == ValidationResult.Error;

            // Cleared first so that, when the detail state is not relevant, no detail icon from an
            // earlier change remains.
            DetailDimensioningStateIcon = new BitmapImage();
            if (_controller.SumStateInformation.DetailStateRelevant)
            {
                DetailStatusIconIsVisible = true;
                DetailDimensioningStateIcon = new ImageProvider(_globalization).GetDimensioningIcon4ConverterState(_controller.SumStateInformation.ConverterDimensioningState);
            }

            DimensioningStateIcon = new ImageProvider(_globalization).GetDimensioningIcon4Result(_controller.SumStateInformation.ConverterValidationResult);
            // The text is the enum member name of the validation result, not a translated string.
            DimensioningState = _controller.SumStateInformation.ConverterValidationResult.ToString();
        }
    }

    public ImageSource DimensioningStateIcon
    {
        get => _dimensioningStateIcon;
        set => SetProperty(ref _dimensioningStateIcon, value);
    }

    public string DimensioningState
    {
        get => _dimensioningState;
        set => SetProperty(ref _dimensioningState, value);
    }

    public ImageSource DetailDimensioningStateIcon
    {
        get => _detailDimensioningStateIcon;
        set => SetProperty(ref _detailDimensioningStateIcon, value);
    }

    public bool BugIconIsVisible
    {
        get => _bugIconIsVisible;
        set => SetProperty(ref _bugIconIsVisible, value);
    }

    public bool DimensioningStateIsError
    {
        get => _dimensioningStateIsError;
        set => SetProperty(ref _dimensioningStateIsError, value);
    }

    public bool StatusIconIsVisible
    {
        get => _statusIconIsVisible;
        set => SetProperty(ref _statusIconIsVisible, value);
    }

    public bool DetailStatusIconIsVisible
    {
        get => _detailStatusIconIsVisible;
        set => SetProperty(ref _detailStatusIconIsVisible, value);
    }

    /// <summary>
    /// Null-conditional, so a view model built without a controller reports no device id instead of
    /// throwing.
    /// </summary>
    public string DeviceID
    {
        get => _controller?.DeviceId;
    }

    /// <summary>
    /// Not assigned in this class; it stays null until set from outside or by a derived class.
    /// </summary>
    public ICommand ResetCommand { get; set; }

    #region IViewModel

    public virtual void Deinitialize()
    {
        _controller.Deinitialize();
    }

    public virtual void Initialize()
    {
        // Subscribing before the controller's Initialize ensures that notifications raised while
        // it initializes are handled.
        _controller.SumStateInformationChanged += OnSumStateInformationChanged;
        _controller.Initialize();
    }

    #endregion
}
