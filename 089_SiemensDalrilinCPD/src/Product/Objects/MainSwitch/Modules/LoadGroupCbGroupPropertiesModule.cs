/*
 * Provides a group properties module for any non-null group. Its title is the localized
 * "SpecialProductProperties" text, it supplies no view model when shown, and it reports group
 * details in which the equipment identifier is inserted manually.
 */
using System.ComponentModel;
using System.Globalization;

using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.Modules;

public class LoadGroupCbGroupPropertiesModule : LoadGroupCbGroupPropertiesModuleBase
{
    public static LoadGroupCbGroupPropertiesModule ReferenceInstance
    {
        // Each read builds a new instance rather than returning a cached one, so callers never
        // share one object.
        get { return new LoadGroupCbGroupPropertiesModule(); }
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
