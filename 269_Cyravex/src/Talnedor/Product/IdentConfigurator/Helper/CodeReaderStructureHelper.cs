/*
 * Maps each named setting of the code reader configurator to a fixed page name and element name in
 * the graph model, and returns the typed element that UserSelectionStructureHelper finds there.
 * The class keeps no state and needs no call order: every method is one delegating call. The
 * return type picks the lookup used, one of double, string, bool, int or row list. Its only rules
 * are the string literals, which are matched as written and have to agree with the keys under
 * which the model's pages and elements exist.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Graph;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Helper;

/// <summary>
/// Used for fast access to the '_model'-configurator structure
/// </summary>
internal static class CodeReaderStructureHelper
{
   #region Public  
   /// <summary>
   /// Uses the double lookup on "SystemPage". Here the element key matches the method name, but
   /// several methods below use keys that differ from their names, so a rename touches only the
   /// method unless the literal is changed too.
   /// </summary>
   public static UserSelectionConfiguratorOptionalDouble GetBarcodeLineSizeOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetDoubleOnPage(model, "SystemPage", "BarcodeLineSize");
   }
   /// <summary>
   /// List lookups return the row collection of an element rather than a single value. "CableRows"
   /// shares "AccessoryPage" with the DiDo cable, general, lens, mounting, power supply and web
   /// interface cable lists.
   /// </summary>
   public static UserSelectionConfiguratorList GetCableAccessoryList(IGraph model)
   {
      return UserSelectionStructureHelper.GetListOnPage(model, "AccessoryPage", "CableRows");
   }
   /// <summary>
   /// The DMC code point size is read from "SystemPage", while the minimum code point size further
   /// down is read from "CameraAndLensPage". Both come through the double lookup.
   /// </summary>
   public static UserSelectionConfiguratorOptionalDouble GetCodePointSizeDmcOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetDoubleOnPage(model, "SystemPage", "CodePointSizeDmc");
   }
   public static UserSelectionConfiguratorOptionalDouble GetCodePointSizeVerificationOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetDoubleOnPage(model, "SystemPage", "CodePointSizeVerification");
   }
   /// <summary>
   /// All four code quality options (barcode, DMC, text, verification) are string elements on
   /// "SystemPage".
   /// </summary>
   public static UserSelectionConfiguratorOptionalString GetCodeQualityBarcodeOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetStringOnPage(model, "SystemPage", "CodeQualityBarcode");
   }
   public static UserSelectionConfiguratorOptionalString GetCodeQualityDmcOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetStringOnPage(model, "SystemPage", "CodeQualityDmc");
   }
   public static UserSelectionConfiguratorOptionalString GetCodeQualityTextOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetStringOnPage(model, "SystemPage", "CodeQualityText");
   }
   public static UserSelectionConfiguratorOptionalString GetCodeQualityVerificationOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetStringOnPage(model, "SystemPage", "CodeQualityVerification");
   }
   public static UserSelectionConfiguratorList GetDiDoCableList(IGraph model)
   {
      return UserSelectionStructureHelper.GetListOnPage(model, "AccessoryPage", "DiDoCableRows");
   }
   /// <summary>
   /// The external lights group reads its cable, holder and light selections as string elements
   /// from "LightsAndFiltersPage".
   /// </summary>
   public static UserSelectionConfiguratorOptionalString GetExternalLightsCablesOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetStringOnPage(model, "LightsAndFiltersPage", "ExternalLightsCables");
   }
   public static UserSelectionConfiguratorOptionalString GetExternalLightsHolderOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetStringOnPage(model, "LightsAndFiltersPage", "ExternalLightsHolder");
   }
   public static UserSelectionConfiguratorOptionalString GetExternalLightsOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetStringOnPage(model, "LightsAndFiltersPage", "ExternalLights");
   }
   /// <summary>
   /// The key "FilteLightsConflict" is compared exactly as written, so it has to stay identical to
   /// the element key in the model.
   /// </summary>
   public static UserSelectionConfiguratorOptionalString GetFilteLightsConflictOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetStringOnPage(model, "LightsAndFiltersPage", "FilteLightsConflict");
   }
   /// <summary>
   /// Unlike the filter and lights conflict above, this conflict element is looked up on
   /// "AccessoryPage", next to the lens cover options.
   /// </summary>
   public static UserSelectionConfiguratorOptionalString GetFiltersLensCoverConflictOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetStringOnPage(model, "AccessoryPage", "FiltersLensCoverConflict");
   }
   /// <summary>
   /// The method name is plural, but the element key on "LightsAndFiltersPage" is the singular
   /// "Filter".
   /// </summary>
   public static UserSelectionConfiguratorOptionalString GetFiltersOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetStringOnPage(model, "LightsAndFiltersPage", "Filter");
   }
   public static UserSelectionConfiguratorList GetGeneralAccessoryList(IGraph model)
   {
      return UserSelectionStructureHelper.GetListOnPage(model, "AccessoryPage", "GeneralAccessoryRows");
   }
   /// <summary>
   /// The five Identify options (barcode, code, DMC, pattern, text) are bool elements on
   /// "SystemPage".
   /// </summary>
   public static UserSelectionConfiguratorOptionalBool GetIdentifyBarcodeOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetBoolOnPage(model, "SystemPage", "IdentifyBarcode");
   }
   public static UserSelectionConfiguratorOptionalBool GetIdentifyCodeOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetBoolOnPage(model, "SystemPage", "IdentifyCode");
   }
   public static UserSelectionConfiguratorOptionalBool GetIdentifyDmcOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetBoolOnPage(model, "SystemPage", "IdentifyDmc");
   }
   public static UserSelectionConfiguratorOptionalBool GetIdentifyPatternOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetBoolOnPage(model, "SystemPage", "IdentifyPattern");
   }
   public static UserSelectionConfiguratorOptionalBool GetIdentifyTextOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetBoolOnPage(model, "SystemPage", "IdentifyText");
   }
   public static UserSelectionConfiguratorOptionalString GetInternalLightsOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetStringOnPage(model, "LightsAndFiltersPage", "InternalLights");
   }
   public static UserSelectionConfiguratorList GetLensAccessoryList(IGraph model)
   {
      return UserSelectionStructureHelper.GetListOnPage(model, "AccessoryPage", "LensAccessoryRows");
   }
   public static UserSelectionConfiguratorOptionalString GetLensCoverExtenderOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetStringOnPage(model, "AccessoryPage", "LensCoverExtender");
   }
   public static UserSelectionConfiguratorOptionalString GetLensCoverOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetStringOnPage(model, "AccessoryPage", "LensCover");
   }
   /// <summary>
   /// The lens MLFB is a string on "CameraAndLensPage", the same page as the stationary reader's
   /// count and MLFB.
   /// </summary>
   public static UserSelectionConfiguratorOptionalString GetLensMlfbOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetStringOnPage(model, "CameraAndLensPage", "LensMlfb");
   }
   public static UserSelectionConfiguratorOptionalDouble GetMinCodePointSizeOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetDoubleOnPage(model, "CameraAndLensPage", "MinCodePointSize");
   }
   public static UserSelectionConfiguratorOptionalDouble GetMinStructureSizePatternMatchingOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetDoubleOnPage(model, "SystemPage", "MinStructureSizePatternMatching");
   }
   /// <summary>
   /// Looks up the key "MobileCodeReaderCount" as an int on "SystemPage". The key contains "Code",
   /// which the method name leaves out.
   /// </summary>
   public static UserSelectionConfiguratorOptionalInt GetMobileReaderCountOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetIntOnPage(model, "SystemPage", "MobileCodeReaderCount");
   }
   /// <summary>
   /// Uses the key "MobileCodeReaderMlfb". Mobile reader settings live on "SystemPage", while the
   /// stationary ones are on "CameraAndLensPage".
   /// </summary>
   public static UserSelectionConfiguratorOptionalString GetMobileReaderMlfbOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetStringOnPage(model, "SystemPage", "MobileCodeReaderMlfb");
   }
   public static UserSelectionConfiguratorList GetMountingAccessoryList(IGraph model)
   {
      return UserSelectionStructureHelper.GetListOnPage(model, "AccessoryPage", "MountingRows");
   }
   public static UserSelectionConfiguratorOptionalDouble GetPixelPerDotOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetDoubleOnPage(model, "CameraAndLensPage", "PixelPerDot");
   }
   public static UserSelectionConfiguratorList GetPowerSupplyAccessoryList(IGraph model)
   {
      return UserSelectionStructureHelper.GetListOnPage(model, "AccessoryPage", "PowerSupplyRows");
   }
   /// <summary>
   /// The pattern, text and verification software lists are row lists on "SystemPage", not on
   /// "AccessoryPage" with the other lists.
   /// </summary>
   public static UserSelectionConfiguratorList GetSoftwarePatternList(IGraph model)
   {
      return UserSelectionStructureHelper.GetListOnPage(model, "SystemPage", "SoftwarePatternRows");
   }
   public static UserSelectionConfiguratorList GetSoftwareTextList(IGraph model)
   {
      return UserSelectionStructureHelper.GetListOnPage(model, "SystemPage", "SoftwareTextRows");
   }
   public static UserSelectionConfiguratorList GetSoftwareVerificationList(IGraph model)
   {
      return UserSelectionStructureHelper.GetListOnPage(model, "SystemPage", "SoftwareVerificationRows");
   }
   /// <summary>
   /// This accessory list is read from "CameraAndLensPage", unlike the accessory lists on
   /// "AccessoryPage".
   /// </summary>
   public static UserSelectionConfiguratorList GetSpecialLensAccessoryList(IGraph model)
   {
      return UserSelectionStructureHelper.GetListOnPage(model, "CameraAndLensPage", "SpecialLensAccessoryRows");
   }
   public static UserSelectionConfiguratorOptionalBool GetSpecialTextOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetBoolOnPage(model, "SystemPage", "SpecialText");
   }
   /// <summary>
   /// The stationary or mobile choice is a string element on "SystemPage".
   /// </summary>
   public static UserSelectionConfiguratorOptionalString GetStationaryOrMobileOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetStringOnPage(model, "SystemPage", "StationaryOrMobile");
   }
   /// <summary>
   /// Looks up the key "CodeReaderCount" with no "Stationary" prefix. It is an int on
   /// "CameraAndLensPage".
   /// </summary>
   public static UserSelectionConfiguratorOptionalInt GetStationaryReaderCountOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetIntOnPage(model, "CameraAndLensPage", "CodeReaderCount");
   }
   /// <summary>
   /// Uses the key "CodeReaderMlfb" on "CameraAndLensPage". It pairs with the stationary count
   /// above, as the mobile MLFB pairs with the mobile count on "SystemPage".
   /// </summary>
   public static UserSelectionConfiguratorOptionalString GetStationaryReaderMlfbOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetStringOnPage(model, "CameraAndLensPage", "CodeReaderMlfb");
   }
   /// <summary>
   /// The text size uses the int lookup, while the code point, line and structure sizes in this
   /// class use the double lookup.
   /// </summary>
   public static UserSelectionConfiguratorOptionalInt GetTextSizeOption(IGraph model)
   {
      return UserSelectionStructureHelper.GetIntOnPage(model, "SystemPage", "TextSize");
   }
   /// <summary>
   /// The last of the accessory row lists, read from "AccessoryPage" under "WebInterfaceCableRows".
   /// </summary>
   public static UserSelectionConfiguratorList GetWebInterfaceCableList(IGraph model)
   {
      return UserSelectionStructureHelper.GetListOnPage(model, "AccessoryPage", "WebInterfaceCableRows");
   }
   #endregion
}
