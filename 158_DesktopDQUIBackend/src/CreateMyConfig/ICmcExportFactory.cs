namespace Desktop.DQ.UI.Backend.CreateMyConfig;

/// <summary>
/// Represents a factory that is able to create instances of <see cref="ICmcExport"/>.
/// </summary>
public interface ICmcExportFactory
{
    /// <summary>
    /// Creates a new instance of the <see cref="ICmcExport"/> class, initializes it with information
    /// from the drive front end device.
    /// </summary>
    /// <param name="controlElectronicsId">Id of the control electronics.</param>
    /// <returns>The newly created and initialized instance.</returns>
    ICmcExport Create(string controlElectronicsId);
}
