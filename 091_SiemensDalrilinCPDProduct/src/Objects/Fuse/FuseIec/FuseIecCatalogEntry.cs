/*
 * A catalog entry that adds a fuse device to the selected group and then navigates to it. It shows
 * a fixed image and a localized text and description.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using System.Globalization;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec;

public class FuseIecCatalogEntry : CpdCustomPluginCatalogEntry
{
    private readonly IFuseIecDeviceCreator m_FuseIecDeviceCreator;
    private readonly INavigationService m_NavigationService;

    public FuseIecCatalogEntry(CatalogEntry parent, int position, IFuseIecDeviceCreator fuseIecDeviceCreator, INavigationService navigationService)
        : base(parent, position)
    {
        m_FuseIecDeviceCreator = fuseIecDeviceCreator;
        m_NavigationService = navigationService;
    }

    public override object Graphic => "Images/P_I201_XX_04187P.png";

    public override object Thumbnail => "Images/P_I201_XX_04187P.png";

    public override string GetText(CultureInfo culture) => TextProvider.GetText("NHFuseSystemsSentron", culture);

    public override string GetDescription(CultureInfo culture) => TextProvider.GetText("FuseDescription", culture);

    /// <summary>
    /// The device is created through the injected creator even when no navigation service was
    /// supplied. In that case the navigation step is skipped.
    /// </summary>
    public override void OnSelectedInternal(IReadOnlyGroup group)
    {
        IDevice fuse = m_FuseIecDeviceCreator.CreateFuse(group);
        m_NavigationService?.Navigate(fuse);
    }
}
