/*
 * Enumerates kinds of printable content, such as limits, device and project properties, the order
 * list, networking views and comparers.
 */
namespace Cyravex.Base.SelectionTool.Printing
{
  public enum PrintTypes
  {
    Limits,
    LimitsDetails,
    DeviceProperties,
    ProjectProperties,
    Potentials,
    OrderList,
    Mdc,
    DeviceCover,
    SlotList,
    DeviceGraphicsDetails,
    LogicalNetworking,
    TopologicallyNetworking,
    Current24VNetworking,
    Configurator,
    WlanDistanceConfiguration,
    ArticleComparer,
    DeviceComparer
  }
}
