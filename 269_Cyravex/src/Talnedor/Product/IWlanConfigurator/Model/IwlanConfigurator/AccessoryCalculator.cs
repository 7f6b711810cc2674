/*
 * Works out which accessory article numbers a selected device and antenna need, and how many of
 * each, and collects them as counts in AccessoryList. Each public entry point first calls
 * SetProperties. It reads the device and antenna article numbers, asks the product service for
 * their connection types and the direct-mounting flag, and reads the bushing, outdoor and
 * cable-length options of the antenna option's parent list element from the graph.
 * StartCalculation then adds the cable chain between device and antenna, and
 * StartCalculationDeviceAccessories adds the mounting kit and SFP plugs. Every addition goes
 * through AddToDictionary, so repeated article numbers add up, and nothing in this class resets
 * the list between calls.
 */
using System;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Helper;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator;

public class AccessoryCalculator : ViewModelBase
{
    /// <summary>
    /// Prefix of every cable article number that GetCableMlfb builds; a connector letter and a
    /// length code are appended to it.
    /// </summary>
    private const string CableBaseMlfb = "6XV1875-5";

    /// <summary>
    /// May be null: SetProperties reads it with a null-conditional, which leaves AntennaMlfb null
    /// and makes StartCalculation stop early.
    /// </summary>
    private readonly UserSelectionConfiguratorOptionalString _actualAntennaOption;
    /// <summary>
    /// Must not be null, because SetProperties reads its Value directly.
    /// </summary>
    private readonly UserSelectionConfiguratorOptionalString _actualDeviceOption;
    private readonly IGraph _model;
    private readonly IProductService _productService;

    /// <summary>
    /// Maps the cable-length text ids to metres by their position in
    /// IwlanConstantLists.CableLengths, so entry 0 is 0.3 and entry 4 is 10. Reordering that array
    /// changes the length each id yields, and only these five ids can be converted.
    /// </summary>
    private readonly Dictionary<string, double> _cableLengthDictionary = new()
    {
        { IwlanConstantLists.CableLengths[0], 0.3 },
        { IwlanConstantLists.CableLengths[1], 1 },
        { IwlanConstantLists.CableLengths[2], 2 },
        { IwlanConstantLists.CableLengths[3], 5 },
        { IwlanConstantLists.CableLengths[4], 10 },
    };

    /// <summary>
    /// Article number to quantity. It is filled only through AddToDictionary and is read by callers
    /// after a calculation.
    /// </summary>
    public Dictionary<string, int> AccessoryList { get; set; } = new();

    public AccessoryCalculator(IGraph model, UserSelectionConfiguratorOptionalString actualDeviceOption, UserSelectionConfiguratorOptionalString actualAntennaOption, IProductService productService)
    {
        _model = model;
        _actualDeviceOption = actualDeviceOption;
        _actualAntennaOption = actualAntennaOption;
        _productService = productService;
    }

    /// <summary>
    /// These values persist between calls: the connection types and IsDirectMounted keep their
    /// previous values when the related article number is empty.
    /// </summary>
    private string AntennaConnectionType { get; set; }

    private string AntennaMlfb { get; set; }

    private string ApClientConnectionType { get; set; }

    /// <summary>
    /// Each cable length is in metres. SetCableLengths stores 0 when an option is hidden or unset,
    /// and the Calculate methods treat 0 as "no cable".
    /// </summary>
    private double CableLengthAp2Antenna { get; set; }

    private double CableLengthAp2Cb { get; set; }

    private double CableLengthAp2Lp { get; set; }

    private double CableLengthCb2Antenna { get; set; }

    private double CableLengthCb2Lp { get; set; }

    private double CableLengthLp2Antenna { get; set; }

    private string DeviceMlfb { get; set; }

    /// <summary>
    /// Updated only when an antenna article is selected. When it is true,
    /// CalculateRequieredAccessories adds no cables at all.
    /// </summary>
    public bool IsDirectMounted { get; set; }

    private bool NeedCabinetBushing { get; set; }

    private bool NeedLightningProtection { get; set; }

    /// <summary>
    /// Adds to an existing count instead of replacing it. For example, two SFP ports with the same
    /// article, or two cables of the same type and length, end up with a quantity of 2.
    /// </summary>
    private void AddToDictionary(string mlfb, int count)
    {
        if (!AccessoryList.ContainsKey(mlfb))
            AccessoryList.Add(mlfb, count);
        else
            AccessoryList[mlfb] += count;
    }

    /// <summary>
    /// Adds the bushing part, then the cable from the device to the bushing. Only when there is no
    /// lightning protection does it also add the cable from the bushing to the antenna; otherwise
    /// CalculateLightningProtection covers the antenna side.
    /// </summary>
    private void CalculateCabinetBushing()
    {
        if (!NeedCabinetBushing)
            return;

        AddToDictionary("6GK5798-2PP00-2AA6", 1);

        // A zero device-side length returns here, so the bushing-to-antenna cable is skipped too,
        // even when its own length is set.
        if (Math.Abs(CableLengthAp2Cb) < double.Epsilon)
            return;

        AddToDictionary(GetCableMlfb(CableLengthAp2Cb, ApClientConnectionType), 1);

        if (!NeedLightningProtection && Math.Abs(CableLengthCb2Antenna) > double.Epsilon)
        {
            // A QMA antenna also gets a second cable in the device's connection type: 0.3 m for an
            // N-Connector device, 1 m otherwise. Example: an N-Connector device, a QMA antenna and
            // 2 m to the antenna give 6XV1875-5JH20 plus a 0.3 m N-type cable.
            if (AntennaConnectionType == "QMA Connector")
            {
                AddToDictionary(GetCableMlfb(CableLengthCb2Antenna, AntennaConnectionType), 1);
                AddToDictionary(GetCableMlfb(ApClientConnectionType == "N-Connector" ? 0.3 : 1.0,
                                             ApClientConnectionType), 1);
            }
            else
                AddToDictionary(GetCableMlfb(CableLengthCb2Antenna, AntennaConnectionType), 1);
        }
    }

    /// <summary>
    /// A null composition adds nothing; otherwise the mounting kit and the SFP plugs are added
    /// independently.
    /// </summary>
    private void CalculateDeviceAccessories(UserSelectionConfiguratorComposition compositionModel)
    {
        if (compositionModel == null)
            return;

        CalculateMontageKit(compositionModel);
        CalculateSfpPlugs(compositionModel);
    }

    /// <summary>
    /// Handles only the case where the antenna connects straight to the device. Any bushing or
    /// lightning protection, or a zero length, leaves the cables to the other two methods.
    /// </summary>
    private void CalculateDirectAp2Antenna()
    {
        if (NeedCabinetBushing || NeedLightningProtection || Math.Abs(CableLengthAp2Antenna) <= double.Epsilon)
            return;

        // A QMA antenna on an N-Connector device gets one QMA cable of the chosen length. On an
        // R-SMA device it gets an R-SMA cable of that length plus a 1 m QMA cable, and every other
        // pairing uses the device's type. Example: R-SMA device, QMA antenna, 5 m gives
        // 6XV1875-5CH50 and 6XV1875-5JH10.
        if (AntennaConnectionType == "QMA Connector" && ApClientConnectionType == "N-Connector")
            AddToDictionary(GetCableMlfb(CableLengthAp2Antenna, AntennaConnectionType), 1);
        else if (AntennaConnectionType == "QMA Connector" && ApClientConnectionType == "R-SMA Connector")
        {
            AddToDictionary(GetCableMlfb(CableLengthAp2Antenna, ApClientConnectionType), 1);
            AddToDictionary(GetCableMlfb(1, AntennaConnectionType), 1);
        }
        else
            AddToDictionary(GetCableMlfb(CableLengthAp2Antenna, ApClientConnectionType), 1);
    }

    /// <summary>
    /// Adds the protection part and up to two cables: one from the device or bushing side to the
    /// protection part, then one from the protection part to the antenna.
    /// </summary>
    private void CalculateLightningProtection()
    {
        if (!NeedLightningProtection)
            return;

        AddToDictionary("6GK5798-2LP10-2AA6", 1);

        // With a bushing, the first cable starts at the bushing and is always ordered as
        // N-Connector; without one, it starts at the device and uses the device's connection type.
        var effectiveCableLength = NeedCabinetBushing ? CableLengthCb2Lp : CableLengthAp2Lp;
        if (Math.Abs(effectiveCableLength) < double.Epsilon)
            return;

        if (!NeedCabinetBushing)
            AddToDictionary(GetCableMlfb(effectiveCableLength, ApClientConnectionType), 1);
        else
            AddToDictionary(GetCableMlfb(effectiveCableLength, "N-Connector"), 1);

        // Reached only when the first cable exists, so a zero first length also drops the
        // antenna-side cable.
        if (Math.Abs(CableLengthLp2Antenna) < double.Epsilon)
            return;

        AddToDictionary(GetCableMlfb(CableLengthLp2Antenna, AntennaConnectionType), 1);
    }

    /// <summary>
    /// The option's value is used directly as the article number; a hidden or empty option adds
    /// nothing.
    /// </summary>
    private void CalculateMontageKit(UserSelectionConfiguratorComposition parentComposition)
    {
        var montageKit = IwlanStructureHelper.GetMontageKitOption(_model, parentComposition);
        if (montageKit.Visible && montageKit.HasValue)
            AddToDictionary(montageKit.Value, 1);
    }

    /// <summary>
    /// The guards make the direct case exclusive with the other two. Bushing and protection can
    /// both apply, and in that case the bushing method stops before the bushing-to-antenna cable.
    /// </summary>
    private void CalculateRequieredAccessories()
    {
        if (IsDirectMounted)
            return;

        CalculateDirectAp2Antenna();
        CalculateCabinetBushing();
        CalculateLightningProtection();
    }

    /// <summary>
    /// Both port options are checked independently, and each visible, filled option adds its own
    /// value as one article.
    /// </summary>
    private void CalculateSfpPlugs(UserSelectionConfiguratorComposition parentComposition)
    {
        var sfpPortFirst = IwlanStructureHelper.GetSfpPortFirstOption(_model, parentComposition);
        var sfpPortSecond = IwlanStructureHelper.GetSfpPortSecondOption(_model, parentComposition);

        if (sfpPortFirst.Visible && sfpPortFirst.HasValue)
            AddToDictionary(sfpPortFirst.Value, 1);
        if (sfpPortSecond.Visible && sfpPortSecond.HasValue)
            AddToDictionary(sfpPortSecond.Value, 1);
    }

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for any id not in _cableLengthDictionary,
    /// so only values of the length options may be passed.
    /// </summary>
    private double ConvertToDouble(string textId)
    {
        return _cableLengthDictionary[textId];
    }

    /// <summary>
    /// Builds the prefix, then a connector letter, then a length code. Unknown or null connection
    /// types fall back to A, like N-Connector. Below 1 m the code is E plus centimetres, from 10 m
    /// it is N plus metres, and in between it is H plus tenths. Example: 2 m N-Connector gives
    /// 6XV1875-5A, then H and 2*10 = 20, so 6XV1875-5AH20; 10 m R-SMA gives 6XV1875-5CN10.
    /// </summary>
    private string GetCableMlfb(double cableLength, string connectionType)
    {
        var resultMlfb = CableBaseMlfb;
        resultMlfb += connectionType switch
                      {
                          "N-Connector" => "A",
                          "R-SMA Connector" => "C",
                          "QMA Connector" => "J",
                          _ => "A",
                      };

        if (cableLength < 1)
            resultMlfb = $"{resultMlfb}E{cableLength * 100}";
        else if (cableLength >= 10)
            resultMlfb = $"{resultMlfb}N{cableLength}";
        else
            resultMlfb = $"{resultMlfb}H{cableLength * 10}";

        return resultMlfb;
    }

    private void SetCableLengths(UserSelectionConfiguratorListElement antennaComposition)
    {
        // A null parent returns early and leaves the lengths from the previous call unchanged.
        if (antennaComposition == null)
            return;

        var cableLengthClientBushingOption = IwlanStructureHelper.GetClientBushingCableLengthOption(_model, antennaComposition);
        var cableLengthClientLpOption = IwlanStructureHelper.GetClientLpCableLengthOption(_model, antennaComposition);
        var cableLengthClientAntenna = IwlanStructureHelper.GetClientAntennaCableLengthOption(_model, antennaComposition);
        var cableLengthCabinetBushingLp = IwlanStructureHelper.GetClientCabinetBushingLpCableLengthOption(_model, antennaComposition);
        var cableLengthBushingAntenna = IwlanStructureHelper.GetClientBushingAntennaCableLengthOption(_model, antennaComposition);
        var cableLengthLpAntenna = IwlanStructureHelper.GetClientLpAntennaCableLengthOption(_model, antennaComposition);

        // A hidden or unset option yields 0, which the Calculate methods read as "no cable".
        CableLengthAp2Antenna = cableLengthClientAntenna.Visible && cableLengthClientAntenna.HasValue ? ConvertToDouble(cableLengthClientAntenna.Value) : 0;
        CableLengthAp2Cb = cableLengthClientBushingOption.Visible && cableLengthClientBushingOption.HasValue ? ConvertToDouble(cableLengthClientBushingOption.Value) : 0;
        CableLengthAp2Lp = cableLengthClientLpOption.Visible && cableLengthClientLpOption.HasValue ? ConvertToDouble(cableLengthClientLpOption.Value) : 0;
        CableLengthCb2Lp = cableLengthCabinetBushingLp.Visible && cableLengthCabinetBushingLp.HasValue ? ConvertToDouble(cableLengthCabinetBushingLp.Value) : 0;
        CableLengthCb2Antenna = cableLengthBushingAntenna.Visible && cableLengthBushingAntenna.HasValue ? ConvertToDouble(cableLengthBushingAntenna.Value) : 0;
        CableLengthLp2Antenna = cableLengthLpAntenna.Visible && cableLengthLpAntenna.HasValue ? ConvertToDouble(cableLengthLpAntenna.Value) : 0;
    }

    private void SetNeededOptions(UserSelectionConfiguratorListElement antennaComposition)
    {
        var clientCabinetBushingOption = IwlanStructureHelper.GetClientCabinetBushingOption(_model, antennaComposition);
        // Each flag is true only when the option exists, is visible, has a value and that value is
        // true; a null option gives false.
        NeedCabinetBushing = clientCabinetBushingOption != null && clientCabinetBushingOption.Visible && clientCabinetBushingOption.HasValue && clientCabinetBushingOption.Value;

        var clientIsPlacedOutsideOption = IwlanStructureHelper.GetClientIsPlacedOutsideOption(_model, antennaComposition);
        NeedLightningProtection = clientIsPlacedOutsideOption != null && clientIsPlacedOutsideOption.Visible && clientIsPlacedOutsideOption.HasValue && clientIsPlacedOutsideOption.Value;
    }

    private void SetProperties()
    {
        DeviceMlfb = _actualDeviceOption.Value;
        AntennaMlfb = _actualAntennaOption?.Value;

        // Both connection types are read from the same article property, once for the device and
        // once for the antenna.
        if (!string.IsNullOrEmpty(DeviceMlfb))
            ApClientConnectionType = _productService.GetArticlePropertyValue(DeviceMlfb, "AntennaConnectionType").AsString();

        if (!string.IsNullOrEmpty(AntennaMlfb))
        {
            AntennaConnectionType = _productService.GetArticlePropertyValue(AntennaMlfb, "AntennaConnectionType").AsString();
            IsDirectMounted = _productService.GetArticlePropertyValue(AntennaMlfb, "AntennaDirectMounting").AsBool();
        }

        // The as cast yields null when the antenna option's parent is not a list element, and
        // SetCableLengths then keeps its old lengths.
        var parentComposition = UserSelectionConfiguratorHelper.GetParentSafe(_model, _actualAntennaOption) as UserSelectionConfiguratorListElement;

        SetNeededOptions(parentComposition);
        SetCableLengths(parentComposition);
    }

    public void StartCalculation()
    {
        SetProperties();
        // Both articles are needed. The properties are still refreshed before this check, so
        // IsDirectMounted and the lengths reflect the current selection even when it returns.
        if (string.IsNullOrEmpty(DeviceMlfb) || string.IsNullOrEmpty(AntennaMlfb))
            return;

        CalculateRequieredAccessories();
    }

    public void StartCalculationDeviceAccessories(UserSelectionConfiguratorComposition compositionModel)
    {
        SetProperties();
        // Only the device is needed here; the antenna may be missing.
        if (string.IsNullOrEmpty(DeviceMlfb))
            return;

        CalculateDeviceAccessories(compositionModel);
    }
}
