using System;
using System.Collections.Generic;
using System.Globalization;

using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.HybridStarter;

/// <summary>
/// The HybridStarterNavigationDeviceType class is used to have an Hybrid Starter navigation module that is version-independent
/// This module is used by motor starter tree command to navigate to the configurator from the System's device name
/// </summary>
public class HybridStarterNavigationDeviceType : CpdDeviceType
{
    private readonly HybridStarterNavigationModule m_HybridStarterNavigationModule;

    public override IEnumerable<ProgramModule> ProgramModules
    {
        get { yield return m_HybridStarterNavigationModule; }
    }

    public override object Thumbnail { get; }

    /// <summary>
    /// Thumbnail stays null; only the graphic is supplied.
    /// </summary>
    public override object Graphic => ImageHelper.GetGraphic(@"Images/HybridStarter_3RK.jpg", typeof(HybridStarterNavigationDeviceType));

    public override string GetDeviceName()
    {
        // Fixed internal name, the same for every instance and culture.
        return "CPD_Invisible_DummyDevice";
    }


    protected override Guid PluginDeviceTypeId { get; } = Constants.HybridStarterNavigationDeviceTypeId;


    public HybridStarterNavigationDeviceType(HybridStarterNavigationModule hybridStarterNavigationModule)
    {
        m_HybridStarterNavigationModule = hybridStarterNavigationModule;
    }

    public override string GetShortText(CultureInfo culture)
    {
        return TextProvider.GetText("MotorStarterShortName", culture);
    }

    public override string GetText(CultureInfo culture)
    {
        return TextProvider.GetText("ET200SPStarter", culture);
    }
}
