/*
 * Static helpers for ET 200SP configuration. They classify article numbers by asking the product
 * service about article groups, properties and device types. They compute a module's maximum and
 * default sum current, derating it for temperature and installation position. They also build
 * racks in a solution graph. Each rack factory is paired with a slot-name generator, and the
 * resulting names are passed to CreateSlots. The class holds only constants, so there is no shared
 * mutable state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.Mlfbs.Et200Sp;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.SumCurrent;
using Cyravex.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;

public static class Et200SpHelper
{
  public const int ImCpuSlotPosition = 1;

  public const int ImSlotPosition = 0;

  private const int FirstSlotNameAfterPowerSupply = 0;

  private const int FirstEt200AlSlotName = 66;

  private const int DefaultSlotQuantity = 65;

  private const int DefaultEt200AlSlotQuantity = 16;

  /// <summary>
  /// Name of the power-supply slot, which CreateSlotNames always emits ahead of the numbered slots.
  /// </summary>
  public const int PowerSupplySlotName = 100;

  /// <summary>
  /// Halves the maximum, expresses it in amperes and rounds to one decimal with midpoints away from
  /// zero, e.g. 4.5 A gives 2.25, which becomes 2.3 A.
  /// </summary>
  public static ValueWithUnit CalculateDefaultSumCurrent(ValueWithUnit maxSumCurrent)
  {
    return ( maxSumCurrent / ValueWithUnit.Create(2, Unit.Number) ).AsUnit( Unit.Ampere ).Round( 1, MidpointRounding.AwayFromZero );
  }

  /// <summary>
  /// Checks sources in a fixed order and the first match wins: a valid sum-current definition, then
  /// the 4 A group, then the temperature step table, then the MaxSumCurrent property with linear
  /// derating. A missing property gives 0 A.
  /// </summary>
  public static ValueWithUnit CalculateMaxSumCurrent( Device device, string mlfb, IProductService productService )
  {
    ArgumentNullException.ThrowIfNull(device, nameof(device));
    ArgumentNullException.ThrowIfNull(mlfb, nameof(mlfb));
    ArgumentNullException.ThrowIfNull(productService, nameof(productService));
    ValueWithUnit maxTemperature = ( device.GetProperty("TemperatureMax") as string ).As(Unit.DegreeCentiGrade);
    string installationPosition = device.GetProperty("InstallationPosition") as string;
    bool isVertical = "vertical" == installationPosition;
    SumCurrentDefinition sumCurrentDefinition = SumCurrentDefinition.ForMlfb(productService, mlfb);
    if ( sumCurrentDefinition.IsValid )
      return sumCurrentDefinition.GetMaxSumCurrent( installationPosition, maxTemperature );
    if ( productService.IsMemberOfArticleGroup(mlfb, "SumCurrentSpecific4A") )
      return 4.As(Unit.Ampere);
    if ( productService.IsMemberOfArticleGroup(mlfb, "SumCurrentSpecific") )
      return CalculateMaxSumCurrentWithSpecifications(device);
    ValueWithUnit articlePropertyValue = productService.GetArticlePropertyValue(mlfb, "MaxSumCurrent");
    if ( articlePropertyValue.IsNull )
      return 0.As(Unit.Ampere);
    // Articles in the special list and devices without a maximum temperature get the catalogue
    // value with no derating.
    if ( Electronicmodule.MaxCurrentSpecial.Contains(mlfb) )
      return articlePropertyValue;
    if ( maxTemperature.IsNull )
      return articlePropertyValue;
    // The vertical threshold is 30 °C instead of 40 °C. The derating removes half the value per 20
    // °C above the threshold, e.g. 10 A at 40 °C vertical gives 10/2 × 10/20 = 2.5, so 7.5 A.
    if ( isVertical )
    {
      ValueWithUnit verticalThreshold = 30.As(Unit.DegreeCentiGrade);
      if ( maxTemperature <= verticalThreshold )
        return articlePropertyValue;
      ValueWithUnit verticalDerating = articlePropertyValue / 2.0.As(Unit.Number) * ( ( maxTemperature - verticalThreshold ) / 20.As(Unit.DegreeCentiGrade) );
      return articlePropertyValue - verticalDerating;
    }
    ValueWithUnit threshold = 40.As(Unit.DegreeCentiGrade);
    if ( maxTemperature <= threshold )
      return articlePropertyValue;
    // Same formula for other positions, e.g. 10 A at 60 °C gives 10/2 × 20/20 = 5, so 5 A.
    ValueWithUnit derating = articlePropertyValue / 2.0.As(Unit.Number) * ( ( maxTemperature - threshold ) / 20.As(Unit.DegreeCentiGrade) );
    return articlePropertyValue - derating;
  }

  /// <summary>
  /// Creates an extension rack with sixteen slots named "66" to "81".
  /// </summary>
  public static Rack CreateEt200AlRackAndSlots( ISolutionGraph solutionGraph, Device device )
  {
    Rack alRack = CreateEt200AlRack(solutionGraph, device);
    IEnumerable<string> slotNames = CreateAlExtensionRackSlotNames(66, 16);
    solutionGraph.CreateSlots( alRack, slotNames );
    return alRack;
  }

  /// <summary>
  /// Slot names are consecutive integers from start; the defaults give "0" to "64". A negative
  /// quantity makes Enumerable.Range throw.
  /// </summary>
  public static IEnumerable<string> CreateAlExtensionRackSlotNames( int start = 0, int quantity = 65 )
  {
    return Enumerable.Range(start, quantity).Select<int, string>(( Func<int, string> ) ( num => num.ToString()));
  }

  /// <summary>
  /// The rack's proposed order quantity is set to zero and its RackLength is set to "Auto".
  /// </summary>
  public static Rack CreateRack( ISolutionGraph solutionGraph, Device device )
  {
    Rack rack = solutionGraph.CreateRack(device, "6ES5710-8MA11");
    rack.ProposedOrderQuantity = 0;
    rack.SetProperty("RackLength", (object) "Auto", true);
    return rack;
  }

  /// <summary>
  /// Takes the device before the graph, the reverse of CreateRack's parameter order. The default
  /// names give 66 slots: "100" followed by "0" to "64".
  /// </summary>
  public static Rack CreateRackAndSlots( Device device, ISolutionGraph solutionGraph )
  {
    Rack rack = CreateRack(solutionGraph, device);
    IEnumerable<string> slotNames = Et200SpHelper.CreateSlotNames();
    solutionGraph.CreateSlots( rack, slotNames );
    return rack;
  }

  /// <summary>
  /// An iterator, so nothing runs until it is enumerated. A zero or negative quantity still yields
  /// the power-supply name "100".
  /// </summary>
  public static IEnumerable<string> CreateSlotNames( int start = 0, int quantity = 65)
  {
    int end = start + quantity;
    yield return Et200SpHelper.PowerSupplySlotName.ToString();
    for ( int i = start; i < end; ++i )
      yield return $"{i:d}";
  }

  /// <summary>
  /// Like the other checks that validate their input, an empty article number also throws
  /// ArgumentNullException, not only null.
  /// </summary>
  public static bool IsBaSendModule( IProductService productService, string mlfb)
  {
    if ( string.IsNullOrEmpty( mlfb ) )
      throw new ArgumentNullException(nameof (mlfb));
    return productService.IsMemberOfArticleGroup(mlfb, "BA-Send");
  }

  public static bool IsCpuModule( IProductService productService, string mlfb)
  {
    if ( string.IsNullOrEmpty( mlfb ) )
      throw new ArgumentNullException(nameof (mlfb));
    return productService.IsMemberOfArticleGroup(mlfb, "Cpu");
  }

  public static bool IsEt200AlModule( IProductService productService, string mlfb)
  {
    if ( string.IsNullOrEmpty( mlfb ) )
      throw new ArgumentNullException(nameof (mlfb));
    // True when any device type linked to the article, with no edition filtering, equals
    // "ET200_AL" exactly.
    return productService.GetDeviceTypeIdsForArticle(mlfb, EditionsFilterMode.None).Any<string>(( Func<string, bool> ) ( deviceType => deviceType == "ET200_AL" ));
  }

  public static bool IsFanAlreadyIncludedForArticle( IProductService productService, string mlfb)
  {
    if ( string.IsNullOrEmpty( mlfb ) )
      throw new ArgumentNullException(nameof (mlfb));
    return productService.IsMemberOfArticleGroup(mlfb, "FanIncluded");
  }

  public static bool IsFanRecomendForArticle( IProductService productService, string mlfb)
  {
    if ( string.IsNullOrEmpty( mlfb ) )
      throw new ArgumentNullException(nameof (mlfb));
    return productService.IsMemberOfArticleGroup(mlfb, "FanRecommend");
  }

  public static bool IsInterfaceModule( IProductService productService , string mlfb)
  {
    if ( string.IsNullOrEmpty( mlfb ) )
      throw new ArgumentNullException(nameof (mlfb));
    return productService.IsMemberOfArticleGroup(mlfb, "Interfacemodule");
  }

  public static bool IsIoModule( IProductService productService, string mlfb)
  {
    // True if the article belongs to any of the I/O module groups. Unlike the checks above, it
    // does not validate the article number.
    return Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup.IoModules.Any<string>(( Func<string, bool> ) ( group => productService.IsMemberOfArticleGroup(mlfb, group)));
  }

  public static bool IsPotModule( IProductService productService, string mlfb)
  {
    return productService.IsMemberOfArticleGroup(mlfb, "PotModule");
  }

  public static bool IsExModule( IProductService productService, string mlfb)
  {
    return productService.IsMemberOfArticleGroup(mlfb, "ExModule");
  }

  /// <summary>
  /// Requires both the interface-module group and the Redundant group.
  /// </summary>
  public static bool IsRedundantInterfaceModule( IProductService productService, string mlfb)
  {
    return IsInterfaceModule(productService, mlfb) && productService.IsMemberOfArticleGroup(mlfb, "Redundant");
  }

  public static bool IsBusAdapter( IProductService productService, string mlfb)
  {
    return productService.IsMemberOfArticleGroup(mlfb, "BusAdapter");
  }

  public static bool IsBaseUnit( IProductService productService, string mlfb)
  {
    return productService.IsMemberOfArticleGroup(mlfb, "BaseUnit");
  }

  public static bool HasInfeed( IProductService productService, string mlfb)
  {
    // True only when the Einspeisung property equals the string value "Mit".
    return productService.GetArticlePropertyValue(mlfb, "Einspeisung") == "Mit".As(Unit.String);
  }

  public static bool IsBaseUnitWithInfeed( IProductService productService, string mlfb)
  {
    return IsBaseUnit(productService, mlfb) && HasInfeed(productService, mlfb);
  }

  public static bool IsServerModule( string mlfb)
  {
    if ( string.IsNullOrEmpty( mlfb ) )
      throw new ArgumentNullException(nameof (mlfb));
    // Matches one fixed article number exactly.
    return mlfb == "6ES7193-6PA00-0AA0";
  }


  /// <summary>
  /// A null slot counts as not being the first slot after the IM.
  /// </summary>
  public static bool IsFirstSlotAfterIm( Slot slot)
  {
    return slot != null && slot.SlotPositionInRack == 2;
  }


  /// <summary>
  /// An exclusive-or: the selection is implausible when the first slot after the IM lacks an infeed
  /// accessory, or when any other slot has one. An empty accessory list is therefore implausible
  /// only in the first slot after the IM.
  /// </summary>
  public static bool IsImplausibleAccessorySelection(IProductService productService, Slot slot, IEnumerable<string> accessoryMlfbs)
  {
    bool isFirstSlotAfterIm = IsFirstSlotAfterIm(slot);
    bool hasInfeedAccessory = accessoryMlfbs.Any<string>(mlfb => productService.GetArticlePropertyValue(mlfb, "Einspeisung").AsString() == "Mit");
    return isFirstSlotAfterIm && !hasInfeedAccessory || !isFirstSlotAfterIm && hasInfeedAccessory;
  }

  /// <summary>
  /// Step table: vertical mounting is always 4 A; otherwise up to 40 °C gives 6 A, up to 50 °C
  /// gives 5 A, and above that 4 A, e.g. 45 °C gives 5 A. A null temperature converts to 0 and
  /// gives 6 A. Non-numeric text makes Convert throw.
  /// </summary>
  private static ValueWithUnit CalculateMaxSumCurrentWithSpecifications( Device fromDevice)
  {
    if (fromDevice.GetProperty("InstallationPosition") as string == "vertical")
      return 4.As(Unit.Ampere);
    int maxTemperature = Convert.ToInt32(fromDevice.GetProperty("TemperatureMax"), CultureInfo.InvariantCulture);
    if ( maxTemperature <= 40 )
      return 6.As(Unit.Ampere);
    return maxTemperature <= 50 ? 5.As(Unit.Ampere) : 4.As(Unit.Ampere);
  }

  /// <summary>
  /// Marked as an extension rack with zero proposed order quantity; CreateEt200AlRackAndSlots adds
  /// its slots.
  /// </summary>
  private static Rack CreateEt200AlRack( ISolutionGraph solutionGraph, Device device )
  {
    Rack rack = solutionGraph.CreateRack(device, "TST_0000014-ET-200-AL");
    rack.ProposedOrderQuantity = 0;
    rack.RackType = "Extension";
    return rack;
  }

  /// <summary>
  /// The interface-module bundle type always refuses a bus adapter. Otherwise the result is true
  /// only when CanHaveBusAdapter is present and false, so a missing value means a bus adapter is
  /// allowed.
  /// </summary>
  public static bool ModuleCanNotHaveBusAdapter( string mlfb, IProductService productService )
  {
    if ( productService.GetArticlePropertyValue(mlfb, "AccessoryTypeSelectionEngine")?.ToString() == "ET200SP_InterfaceModule_Bundle" )
      return true;
    ValueWithUnit articlePropertyValue = productService.GetArticlePropertyValue(mlfb, "CanHaveBusAdapter");
    return articlePropertyValue != null && !( articlePropertyValue.IsNull ) && !( articlePropertyValue.AsBool() );
  }

  /// <summary>
  /// True for communication modules that are not in the Profibus group.
  /// </summary>
  public static bool IsProfibusIncompatibleCommModule(string mlfb, IProductService productService)
  {
    return productService.IsMemberOfArticleGroup(mlfb, "CommunicationModule") && !( productService.IsMemberOfArticleGroup(mlfb, "Profibus") );
  }

  /// <summary>
  /// Uses base unit type X1 inside an Ex group and B0 otherwise. Returns the first match that is
  /// not in the Siplus group, or null if there is none.
  /// </summary>
  public static string GetDefaultBaseUnitMlfbFor20MmCoverModule( bool isPluggedInExGroup, IProductService productService )
  {
    Dictionary<string, string> dictionary = new Dictionary<string, string>();
    ((IDictionary<string, string>) dictionary).SetKeyValue("BuType", isPluggedInExGroup ? "X1" : "B0");
    return productService.GetArticlesByProperties( "ET200_SP", "BaseUnit", EditionsFilterMode.Use, dictionary )
      .FirstOrDefault<string>((Func<string, bool>) (mlfb => !productService.IsMemberOfArticleGroup(mlfb, "Siplus")));
  }

  /// <summary>
  /// Returns the first power cable in the universally compatible group, or null when none is
  /// listed.
  /// </summary>
  public static string GetUniversalPowerCableForReverseStarterIlm( IProductService productService )
  {
    return productService.GetArticlesByProperties("ET200_SP", "PowerCable", EditionsFilterMode.Use).FirstOrDefault<string>((Func<string, bool>) (mlfb => productService.IsMemberOfArticleGroup(mlfb, "UniversallyCompatibleIlmPowerCable")));
  }
}
