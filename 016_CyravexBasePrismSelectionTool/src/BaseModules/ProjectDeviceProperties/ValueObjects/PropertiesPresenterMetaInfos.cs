/*
 * Carries the settings and services a properties presenter needs. These include which areas and
 * navigation actions are enabled, the device entries to show, a callback that yields the filtered
 * property grid items, and the commercial, locale, text and state-machine services.
 */
using System;
using System.Collections.Generic;
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ValueObjects;

public class PropertiesPresenterMetaInfos
{
    private IEnumerable<DeviceInformations> _deviceInformation;
    public Func<IList<PropertyGridItem>> GetFilteredPropertyItems { get; set; }
    public ICommercialService CommercialService { get; set; }

    /// <summary>
    /// Never returns null. The setter stores an empty list in place of null, and the getter returns
    /// a new empty list each time until something is assigned.
    /// </summary>
    public IEnumerable<DeviceInformations> DeviceInformation
    {
        get => _deviceInformation ?? new List<DeviceInformations>();
        set => _deviceInformation = value ?? new List<DeviceInformations>();
    }

    public bool DisableAdditionalActions { get; set; }
    public bool DisableDeviceDetails { get; set; }
    public bool DisableDeviceList { get; set; }
    public ILocaleAppComponent LocaleAppComponent { get; set; }
    public bool ShowGoToArticleSelector { get; set; }
    public bool ShowGoToConfigurator { get; set; }
    public bool ShowGoToDc24VoltConfigurator { get; set; }
    public bool ShowGoToIpcConfigurator { get; set; }
    public IStateMachineClientBusiness StateMachineClientBusiness { get; set; }
    public ITextAppComponent TextAppComponent { get; set; }
}
