namespace Cyravex.TstCloud.Business.ProjectionEntities
{
  /// <summary>
  /// Just a tiny class for store the Count of the Devices in a Project
  /// and the AccountIdentifier
  /// </summary>
  public class ProjectDevicesCountAndAccount
  {
    /// <summary>
    /// Nullable account id, so projects without an owner still project.
    /// </summary>
    public int DeviceCount { get; set; }
    public int? AccountIdentifier { get; set; }
  }
}
