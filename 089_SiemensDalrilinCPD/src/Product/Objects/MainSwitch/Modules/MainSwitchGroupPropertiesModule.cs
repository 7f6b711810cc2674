/*
 * Provides a group properties module with the category "properties". It is visible for any
 * non-null group, titled with the localized "SpecialProductProperties" text, and returns no view
 * model from OnShow. Its group details ask for manual insertion of the equipment identifier, as
 * the load group module's do.
 */
using System.ComponentModel;
using System.Globalization;

using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.Modules;

public class MainSwitchGroupPropertiesModule : MainSwitchGroupPropertiesModuleBase
{
    public static MainSwitchGroupPropertiesModule ReferenceInstance
    {
        // A new module is built on every read, so two callers never receive the same object.
        get { return new MainSwitchGroupPropertiesModule(); }
    }

    public override string Category
    {
        get { return @"properties"; }
    }

    public override bool IsVisible(IReadOnlyExtensibleGroup? group)
    {
        return group != null;
    }

    public override string GetTitle(CultureInfo culture)
    {
        return TextProvider.GetText("SpecialProductProperties", culture);
    }

    public override INotifyPropertyChanged? OnShow(IReadOnlyExtensibleGroup? group)
    {
        return null;
    }

    public override IGroupDetails GetGroupDetails(IReadOnlyExtensibleGroup? group)
    {
        return new GroupDetails() { EquipmentIdentifierDisplayMode = EquipmentIdentifierDisplayMode.ManualInsertion };
    }
}
