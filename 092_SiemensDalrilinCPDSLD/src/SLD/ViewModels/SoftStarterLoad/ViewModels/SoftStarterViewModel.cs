/*
 * Holds the soft starter symbol's diagram data: size, position, centred connection points, icon,
 * the inside-delta and external bypass flags, and, when requested, the device name and order
 * number as property lines. Its navigate command passes the feeder device properties to the
 * navigator taken from the supplied service. The command is enabled only when properties are
 * shown.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using System.Windows;

namespace Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.SoftStarterLoad.ViewModels;

internal class SoftStarterViewModel : SldComponentViewModel
{
    private readonly INavigator m_DeviceNavigator;
    private readonly bool m_ShowProperties;


    public ICpdFeederDeviceProperties FeederDeviceProperties { get; set; }
    public List<string> PropertiesToDisplay { get; set; } = [];
    public bool IsInsideDelta { get; }
    public UIElement SoftStarterIcon { get; set; }

    public bool IsExternalBypassContactorRequired { get; } // Checking for ExternalBypass or FailsafeSoftStarter
    /// <summary>
    /// The getter builds a new DelegateCommand on each access; when the service or its navigator is
    /// null, running it does nothing.
    /// </summary>
    public ICommand NavigateCommand => new DelegateCommand(() =>
    {
        m_DeviceNavigator?.Navigate(FeederDeviceProperties);
    }, () => m_ShowProperties);

    public SoftStarterViewModel(double left, double top, ICpdFeederDeviceProperties feederDeviceProperties, ICpdService cpdService, bool isInsideDelta = false, bool showProperties = false, bool isExternalBypassContactorRequired = false)
    {
        m_ShowProperties = showProperties;
        Width = SldConstants.SoftStarterWidth;
        Height = SldConstants.SoftStarterHeight;
        FeederDeviceProperties = feederDeviceProperties;
        IsInsideDelta = isInsideDelta;
        Left = left;
        Top = top;
        AutomationIdProperties = "SoftStarterProperties";
        AutomationIdSymbol = "SoftStarterSymbol";
        m_DeviceNavigator = cpdService?.Navigator;
        IsExternalBypassContactorRequired = isExternalBypassContactorRequired;
        // The connection points use the left and top arguments directly, so the output lies
        // SoftStarterHeight below the input.
        ConnectionPointInput = new Point(x: Width / 2 + left, top);
        ConnectionPointOutput = new Point(x: Width / 2 + left, y: SldConstants.SoftStarterHeight + top);
        if (showProperties)
        {
            SetPropertiesToDisplay();
        }

        SoftStarterIcon = new SoftStarterIcon();
    }

    /// <summary>
    /// Each call appends two more lines, so calling it again after the constructor duplicates them.
    /// With null properties nothing is added and PropertyDeviceConfigured stays as it was.
    /// </summary>
    public void SetPropertiesToDisplay()
    {
        if (FeederDeviceProperties != null)
        {
            PropertiesToDisplay.Add(FeederDeviceProperties.DisplayName);
            PropertiesToDisplay.Add(FeederDeviceProperties.OrderNumber);
            PropertyDeviceConfigured = true;
        }
    }
}
