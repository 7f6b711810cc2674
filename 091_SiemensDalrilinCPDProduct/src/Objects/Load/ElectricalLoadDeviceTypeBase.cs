/*
 * Abstract base for electrical load device types. Each subclass passes a properties module, a
 * configure module and two text ids. This base turns them into the module list, localized names, a
 * shared motor icon and tree permissions. The configure module appears second in ProgramModules
 * and is also the module the constant selection strategy opens.
 */
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load;

public abstract class ElectricalLoadDeviceTypeBase : CpdDeviceType
{
    public override object Thumbnail => ImageHelper.GetGraphic("Images/Motor_Icon.png", typeof(ElectricalLoadDeviceTypeBase));
        
    public override IModuleSelectionStrategy SelectionStrategy => ModuleSelectionStrategies.Constant(m_ConfigureModule);
        
    protected readonly ProgramModule m_ConfigureModule;
    private readonly ProgramModule m_PropertiesModule;
    private readonly string m_Id_ShortText;
    private readonly string m_Id_Text;

    protected ElectricalLoadDeviceTypeBase(ProgramModule propertiesModule, ProgramModule configureModule, string idShortText, string idText)
    {
        m_PropertiesModule = propertiesModule;
        m_ConfigureModule = configureModule;
        m_Id_Text = idText;
        m_Id_ShortText = idShortText;
    }

    public override IEnumerable<ProgramModule> ProgramModules
    {
        get
        {
            yield return m_PropertiesModule;
            yield return m_ConfigureModule;
        }
    }

    public override string GetShortText(CultureInfo culture)
    {
        return TextProvider.GetText(m_Id_ShortText, culture);
    }
        
    public override string GetText(CultureInfo culture)
    {
        return TextProvider.GetText(m_Id_Text, culture);
    }
        
    /// <summary>
    /// Returns a new permission object on each call and ignores the device, so every load device
    /// gets the same fully locked tree behaviour.
    /// </summary>
    public override IDevicePermission ProjectTreePermissions(IReadOnlyDevice device)
    {
        return new ElectricalLoadDevicePermission();
    }
}
