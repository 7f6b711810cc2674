using Cyravex.Plugin;
using Siemens.CPD.LineSideDevices;

namespace Desktop.Plugin.Cpd;

internal sealed record LineSideDevice : ILineSideDevice, INavigable
{
    /// <summary>
    /// Accessor must be set at initialization; its null! default would make reading Id throw a
    /// NullReferenceException.
    /// </summary>
    public string Id => Accessor.Id;
    public string NameOfSeries { get; init; } = string.Empty;
    public IReadOnlyAccessor Accessor { get; init; } = null!;
    public LineSideDeviceType LineSideDeviceType { get; init; }
    public double RatedPower { get; init; }
    public double RatedCurrent { get; init; }
    public double LineVoltage { get; init; }
    public int Phases { get; init; }
    public int LineFrequency { get; init; }
    public int MaxInstallationAltitude { get; init; }
    public int MaxAmbientTemperature { get; init; }
    public LineSideInstallationLocation InstallationLocation { get; init; }
    /// <summary>
    /// Always None: the drive sizing sets no grid configuration; no initializer can change it.
    /// </summary>
    public LineSideSystemConfiguration SystemConfiguration => LineSideSystemConfiguration.None;
    public string Mlfb { get; init; } = string.Empty;
    public HasProtectionDeviceState HasProtectionDevices { get; init; }
    public string Source => "Sizer";
    public int Position { get; init; }

    /// <summary>
    /// Navigates to the parent device if the accessor is an article contained in a device
    /// </summary>
    public void NavigateTo(Cyravex.Plugin.INavigationService navigationService)
    {
        if (Accessor is IReadOnlyArticle article)
        {
            var parent = article.GetParentContainer()?.GetDevice();
            if (parent is not null)
            {
                navigationService.Navigate(parent.Id);
                return;
            }
        }

        // Reached when the accessor is not an article, or has no containing container or device,
        // so navigation falls back to the accessor's own id.
        navigationService.Navigate(Id);
    }
}
