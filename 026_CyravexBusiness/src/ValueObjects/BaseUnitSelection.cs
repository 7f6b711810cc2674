namespace Cyravex.Business.ValueObjects
{
  /// <summary>
  /// The user's choice of base units for ET 200SP modules: the connection (plug type) wanted per
  /// module kind and whether temperature compensation is wanted.
  /// </summary>
  public class BaseUnitSelection
  {
    public PlugType AiPlugType { get; set; }

    public PlugType AqPlugType { get; set; }

    public PlugType DiPlugType { get; set; }

    public PlugType DqPlugType { get; set; }

    public bool TemperatureCompensation { get; set; }
  }
}
