namespace Cyravex.Base.SelectionTool.EventTracking
{
  /// <summary>
  /// The statistics observer of device additions and removals, registered and resolved once at start.
  /// </summary>
  public interface IDeviceEventHandler
  {
  }
}
