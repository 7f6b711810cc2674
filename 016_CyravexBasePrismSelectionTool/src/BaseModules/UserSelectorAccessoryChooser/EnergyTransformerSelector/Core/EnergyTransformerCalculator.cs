/*
 * Decides whether one catalogue transformer suits the user's inputs. IsEnergyTransformerAllowed
 * reads the device's properties through IProductService and rejects the device if any property is
 * missing. It also rejects it if the secondary current, connection type, accuracy or primary cable
 * diameter does not match. Otherwise it compares a resistance derived from the device's rated load
 * with the resistance of the user's secondary cable. Every helper except GetDoubleProperty is
 * plain arithmetic, and the factory reuses GetDoubleProperty. An out-of-range cable length, a
 * cable diameter not in the table or an unknown connection type throws
 * UserSelectorAccessoryChooserException instead of returning false.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.EnergyTransformerSelector.Core;

internal static class EnergyTransformerCalculator
{
  private const double EnergyMeterRatedLoad = 0.025;

  /// <summary>
  /// Scales the device's secondary current by the share of its primary rating the user draws: user
  /// 50, device primary 100 and secondary 5 give (50 / 100) * 5 = 2.5.
  /// </summary>
  private static double CalculateMaxSecondaryCurrent(double userPrimaryCurrent, double devicePrimaryCurrent,
    double deviceSecondaryCurrent) => (userPrimaryCurrent / devicePrimaryCurrent) * deviceSecondaryCurrent;

  /// <summary>
  /// Divides the rated load by the squared secondary current and subtracts the meter's rated load:
  /// rated load 2.5 with current 2.5 gives 2.5 / 6.25 - 0.025 = 0.375.
  /// </summary>
  private static double CalculateResistance(double deviceRatedLoad, double maxSecondaryCurrent,
    double energyMeterRatedLoad) =>
    (deviceRatedLoad / (maxSecondaryCurrent * maxSecondaryCurrent)) - energyMeterRatedLoad;

  /// <summary>
  /// A null property value becomes null, so callers treat absent data as a non-match. The method is
  /// public so that the factory's maximum-current scan reads values the same way.
  /// </summary>
  public static double? GetDoubleProperty(IProductService productService, string mlfb, string key)
  {
    var valueWithUnit = productService.GetPropertyValueById(mlfb, key);
    return valueWithUnit.IsNull ? null : (double)valueWithUnit.AsDouble();
  }

  private static double GetEnergyMeterRatedLoad() => EnergyMeterRatedLoad;

  private static double GetMaxPermittedResistance(double cableLength, double secondaryCableDiameter)
  {
    // The 1..100 range matches the bounds the factory gives the CableLength option. Anything
    // outside it throws rather than returning false.
    if (cableLength is < 1 or > 100)
      throw new UserSelectorAccessoryChooserException("Not permitted CableLength");

    var oneMeterResistance = GetOneMeterResistance(secondaryCableDiameter);

    // Example: length 10 with diameter 1.5 gives 10 * 0.0136 = 0.136.
    var maxPermittedResistance = cableLength * oneMeterResistance;
    return maxPermittedResistance;
  }

  private static double GetOneMeterResistance(double secondaryCableDiameter)
  {
    // The double.Epsilon tolerance means only exact values match, so inputs must parse to exactly
    // 0.5, 0.75, 1, 1.5 or 2.5. The factory's default of 1.5 is one of them.
    if (Math.Abs(secondaryCableDiameter - 0.5) < double.Epsilon)
      return 0.0434;

    if (Math.Abs(secondaryCableDiameter - 0.75) < double.Epsilon)
      return 0.032;

    if (Math.Abs(secondaryCableDiameter - 1) < double.Epsilon)
      return 0.0216;

    if (Math.Abs(secondaryCableDiameter - 1.5) < double.Epsilon)
      return 0.0136;

    if (Math.Abs(secondaryCableDiameter - 2.5) < double.Epsilon)
      return 0.0086;

    throw new UserSelectorAccessoryChooserException("Not permitted SecondaryCableDiameter");
  }

  /// <summary>
  /// OnePhase and ThreeInOne need a device whose connection type is exactly "OnePhase". ThreePhase
  /// accepts any device, and any other user value throws.
  /// </summary>
  private static bool IsConnectionTypeCompatible(string userConnectionType, string deviceConnectionType) =>
    userConnectionType switch
    {
      "EnergyTransformerSelector.ConnectionType.OnePhase"
        or "EnergyTransformerSelector.ConnectionType.ThreeInOne" => deviceConnectionType == "OnePhase",
      "EnergyTransformerSelector.ConnectionType.ThreePhase" => true,
      _ => throw new UserSelectorAccessoryChooserException("unknown ConnectionType")
    };

  public static bool IsEnergyTransformerAllowed(string mlfb, double userPrimaryCurrent,
    double? userSecondaryCurrent, string userConnectionType, double userCableLength, double userMeasurementAccuracy,
    double userSecondaryCableDiameter, double userPrimaryCableDiameter)
  {
    var productService = ServiceLocator.Current.GetInstance<IProductService>();
    var primaryCurrent = GetDoubleProperty(productService, mlfb, "EnergyTransformerPrimaryCurrent");
    var secondaryCurrent = GetDoubleProperty(productService, mlfb, "EnergyTransformerSecondaryCurrent");
    var connectionType =
      productService.GetPropertyValueById(mlfb, "EnergyTransformerConnectionType");
    var measurementAccuracy = GetDoubleProperty(productService, mlfb, "EnergyTransformerMeasurementAccuracy");
    var primaryCableDiameter = GetDoubleProperty(productService, mlfb, "EnergyTransformerPrimaryCableDiameter");
    var ratedLoad = GetDoubleProperty(productService, mlfb, "EnergyTransformerRatedLoad");

    // A device missing any of these properties is left out of the result rather than causing a
    // failure.
    if (primaryCurrent == null || secondaryCurrent == null || connectionType.IsNull
        || measurementAccuracy == null || primaryCableDiameter == null || ratedLoad == null)
      return false;

    // Because && binds before ||, a null user secondary current (NoMatter) skips only the
    // secondary-current check. The user's accuracy must be at least the device's, and the user's
    // primary cable diameter at most the device's.
    if (userSecondaryCurrent != null && userSecondaryCurrent != secondaryCurrent
                                     || !IsConnectionTypeCompatible(userConnectionType,
                                       connectionType.AsString()) ||
                                     userMeasurementAccuracy < measurementAccuracy ||
                                     userPrimaryCableDiameter > primaryCableDiameter)
      return false;

    var maxSecondaryCurrent = CalculateMaxSecondaryCurrent(userPrimaryCurrent, primaryCurrent.Value, secondaryCurrent.Value);
    var energyMeterRatedLoad = GetEnergyMeterRatedLoad();
    var resistance = CalculateResistance(ratedLoad.Value, maxSecondaryCurrent, energyMeterRatedLoad);

    var userTransformerMaxPermittedResistance = GetMaxPermittedResistance(userCableLength, userSecondaryCableDiameter);

    // With the examples above, 0.375 >= 0.136, so the device is allowed. The device-side
    // resistance must reach at least the resistance of the user's cable.
    return resistance >= userTransformerMaxPermittedResistance;
  }
}
