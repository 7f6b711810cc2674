/*
 * Shows a motor's application requirements in two columns, fed by a controller. Initialize
 * subscribes to the controller's change event and then initializes the controller; Deinitialize
 * undoes both. On each change the handler reads RequirementsForMotorInformation. While the data is
 * pending it shows a busy indicator. Otherwise it sets a title from the motor count and, if
 * requirements exist, builds rows with RotaryMotorRequirementFactory and splits them across the
 * left and right collections.
 */
using System;
using System.Collections.ObjectModel;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.UI.Backend.Interfaces.Common;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel;

namespace Desktop.Motor.UI.Frontend.Common.ViewModels;

public class MotorRequirementsViewModel : BindableBase, IViewModel
{
    private readonly IRequirementsForMotorController<RequirementsForMotor> _controller;
    private readonly ISizerGlobalization _globalization;
    private bool _busyIndicatorIsVisible;
    private bool _noLoadAvailable;
    private ObservableCollection<DetailModel> _requirementsCollectionLeft;
    private ObservableCollection<DetailModel> _requirementsCollectionRight;
    private string _titleText;

    public MotorRequirementsViewModel(
        IRequirementsForMotorController<RequirementsForMotor> requirementsForMotorController,
        ISizerGlobalization globalization)
    {
        _controller = requirementsForMotorController;
        _globalization = globalization;
    }

    public bool NoLoadAvailable
    {
        get => _noLoadAvailable;
        private set => SetProperty(ref _noLoadAvailable, value);
    }

    public string TitleText
    {
        get => _titleText;
        set => SetProperty(ref _titleText, value);
    }

    public bool BusyIndicatorIsVisible
    {
        get => _busyIndicatorIsVisible;
        private set => SetProperty(ref _busyIndicatorIsVisible, value);
    }

    public ObservableCollection<DetailModel> RequirementsCollectionLeft
    {
        get => _requirementsCollectionLeft;
        private set => SetProperty(ref _requirementsCollectionLeft, value);
    }

    public ObservableCollection<DetailModel> RequirementsCollectionRight
    {
        get => _requirementsCollectionRight;
        private set => SetProperty(ref _requirementsCollectionRight, value);
    }

    public void Initialize()
    {
        // Subscribing first means that any change the controller raises during its own Initialize
        // already reaches the handler.
        _controller.RequirementsForMotorInformationChanged += OnMotorRequirementsInformationChanged;
        _controller.Initialize();
    }


    public void Deinitialize()
    {
        if (_controller == null)
        {
            return;
        }

        _controller.RequirementsForMotorInformationChanged -= OnMotorRequirementsInformationChanged;
        _controller.Deinitialize();
    }

    /// <summary>
    /// NoLoadAvailable only goes back to false when rows were actually built.
    /// </summary>
    private void OnMotorRequirementsInformationChanged(object sender, EventArgs eventArgs)
    {
        // The busy indicator is cleared on every change and turned back on only for a pending
        // result.
        BusyIndicatorIsVisible = false;

        var requirementsAvailable = _controller.RequirementsForMotorInformation.RequirementsForMotorAvailable;

        if (_controller.RequirementsForMotorInformation.Pending)
        {
            BusyIndicatorIsVisible = true;
            return;
        }

        NoLoadAvailable = true;

        var numberOfMotors = _controller.RequirementsForMotorInformation.CountOfMotors;
        // With 0 or 1 motor the singular title is used. With, for example, 3 motors the plural
        // text is formatted with 3 as its argument.
        TitleText = numberOfMotors <= 1
            ? _globalization.GetTranslatedText("ID_ApplicationRequirementsForMotor")
            : string.Format(_globalization.GetTranslatedText("ID_ApplicationRequirementsForNMotors"), numberOfMotors);

        // Without requirements the previous left and right collections are kept as they were, and
        // NoLoadAvailable stays true.
        if (!requirementsAvailable)
        {
            return;
        }

        var requirementFactory = new RotaryMotorRequirementFactory(_controller.RequirementsForMotorInformation, _globalization);

        // New collections replace the old ones, so bound views receive one property change each
        // instead of per-item updates on the old lists.
        var requirements = new ObservableCollection<DetailModel>(requirementFactory.GetRequirementsData());
        RequirementsCollectionLeft = new ObservableCollection<DetailModel>();
        RequirementsCollectionRight = new ObservableCollection<DetailModel>();

        var index = 0;
        foreach (var requirement in requirements)
        {
            // The first ceil(n/2) rows go left. For 5 rows, ceil(2.5) = 3, so indices 0–2 go left
            // and 3–4 go right. The 2d forces floating-point division; integer division would give
            // 2.
            if (index < Math.Ceiling(requirements.Count / 2d))
            {
                RequirementsCollectionLeft.Add(requirement);
            }
            else
            {
                RequirementsCollectionRight.Add(requirement);
            }

            index++;
        }

        NoLoadAvailable = false;
    }
}
