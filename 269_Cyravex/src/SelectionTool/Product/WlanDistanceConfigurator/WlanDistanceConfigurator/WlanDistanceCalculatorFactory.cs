/*
 * Builds the option tree for a WLAN distance configurator, supplies its triggered and article
 * actions, and converts the stored properties of an old project device into values for that tree.
 * CreateRootGraph adds a root with settings, graphics, result and summary compositions. The
 * graphics composition holds a device page and an antenna page for each of two participants, plus
 * a WLAN stretch page. ConvertOldProjectDevice reads the old device, its WLAN participant
 * accessories and their antennas. It returns key/value pairs whose keys are dotted paths built
 * from the same composition and option names the tree uses, so the two must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.WlanDistanceConfigurator
{
  /// <summary>
  /// Acts as both the configurator factory and its own model initializer, which is why
  /// ModelInitializer returns this and why the option helpers receive this.
  /// </summary>
  public class WlanDistanceCalculatorFactory : ModelInitializer, IUserSelectionConfiguratorFactory
  {
    /// <summary>
    /// Shared context handed to every action and used during conversion for the solution graph and
    /// the product service.
    /// </summary>
    private readonly WlanDistanceConfiguratorMetaInfos _wlanDistanceConfiguratorMetaInfos;
    /// <summary>
    /// Read once in the constructor and passed only to the InitializeAntennaProperties action.
    /// </summary>
    private Dictionary<string, List<RadioLicenceObject>> _radioLicences;

    public WlanDistanceCalculatorFactory(WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos)
    {
      _wlanDistanceConfiguratorMetaInfos = wlanDistanceConfiguratorMetaInfos;
      // GetTriggeredActions is an iterator, so its body runs only when TriggeredActions is
      // enumerated. By then the _radioLicences assignment below has run, even though it comes
      // later in the constructor. Each enumeration creates fresh action instances.
      TriggeredActions = GetTriggeredActions(wlanDistanceConfiguratorMetaInfos);
      // Also a deferred iterator: each enumeration yields new device, antenna and cable article
      // actions.
      ArticleActions = GetArticleActions(wlanDistanceConfiguratorMetaInfos);
      _radioLicences = wlanDistanceConfiguratorMetaInfos.ProductSpecificService.GetRadioLicenceDictionary();
    }

    public IEnumerable<IArticleAction> ArticleActions { get; }
    public IModelInitializer ModelInitializer => this;
    public IEnumerable<ITriggeredAction> TriggeredActions { get; }

    /// <summary>
    /// Yields the path of an option under the graphics composition, for example ("DevicePage1",
    /// "DeviceMlfb") gives "WlanDistanceConfigurator.GraphicsPage.DevicePage1.DeviceMlfb", matching
    /// root, graphics page, sub-page and option names from CreateRootGraph.
    /// </summary>
    private static string BuildGraphicsTreeId(string devicePage, string optionName)
    {
      return $"WlanDistanceConfigurator.GraphicsPage.{devicePage}.{optionName}";
    }

    /// <summary>
    /// Yields the path of an option on the settings composition, for example "Country" gives
    /// "WlanDistanceConfigurator.SettingsPage.Country".
    /// </summary>
    private static string BuildSettingsId(string optionName)
    {
      return $"WlanDistanceConfigurator.SettingsPage.{optionName}";
    }

    protected override void ClearOptionalBool(UserSelectionConfiguratorOptionalBool option)
    {
      option.ClearValue();
    }

    /// <summary>
    /// An int option named AntennaAmount is reset to 0 rather than left without a value; every
    /// other optional int is cleared.
    /// </summary>
    protected override void ClearOptionalInt(UserSelectionConfiguratorOptionalInt option)
    {
      if (option.Name == "AntennaAmount"){
        option.Value = 0;
        return;
      }
      option.ClearValue();
    }

    /// <summary>
    /// Both participants get the same ten options. Identical option names are told apart only by
    /// the AntennaPage1/AntennaPage2 composition name, which the conversion keys depend on.
    /// </summary>
    private void CreateAntennaPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
      var participant1 = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "AntennaPage1", root);
      UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "PanelFeedthrough", participant1, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "LightningProtection", participant1, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AntennaMlfb", participant1, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AntennaAmount", participant1, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CableAccessPointToAntenna", participant1, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CableAccessPointToPanelFeedthrough", participant1, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CableAccessPointToLightningProtection", participant1, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CablePanelFeedthroughToAntenna", participant1, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CablePanelFeedthroughToLightningProtection", participant1, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CableLightningProtectionToAntenna", participant1, this);

      var participant2 = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "AntennaPage2", root);
      UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "PanelFeedthrough", participant2, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "LightningProtection", participant2, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AntennaMlfb", participant2, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AntennaAmount", participant2, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CableAccessPointToAntenna", participant2, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CableAccessPointToPanelFeedthrough", participant2, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CableAccessPointToLightningProtection", participant2, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CablePanelFeedthroughToAntenna", participant2, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CablePanelFeedthroughToLightningProtection", participant2, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CableLightningProtectionToAntenna", participant2, this);
    }

    /// <summary>
    /// Mirrors the antenna page: two compositions with the same four options, keyed by
    /// DevicePage1/DevicePage2.
    /// </summary>
    private void CreateDevicePage(IGraph model, UserSelectionConfiguratorComposition root)
    {
      var participant1 = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "DevicePage1", root);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "TransmitPowerAttenuation", participant1, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "DeviceMlfb", participant1, this);
      // SignalStrength accepts 0 up to double.MaxValue. The remaining arguments are repeated
      // unchanged on the second participant's page.
      UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "SignalStrength", participant1, this, 0, double.MaxValue, 1, false, true);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Streams", participant1, this);

      var participant2 = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "DevicePage2", root);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "TransmitPowerAttenuation", participant2, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "DeviceMlfb", participant2, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "SignalStrength", participant2, this, 0, double.MaxValue, 1, false, true);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Streams", participant2, this);
    }

    /// <summary>
    /// The two assume-configuration flags sit directly on the graphics composition. The device,
    /// antenna and stretch pages are nested beneath it, so their conversion keys include the
    /// GraphicsPage segment.
    /// </summary>
    private void CreateGraphicsPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
      var graphicsPage = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "GraphicsPage", root);
      UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "AssumeCurrentConfiguration", graphicsPage, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "AssumeCurrentConfigurationFromParticipantTwo", graphicsPage, this);
      CreateDevicePage(model, graphicsPage);
      CreateAntennaPage(model, graphicsPage);
      CreateWlanStretchPage(model, graphicsPage);
    }

    private static void CreateResultPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
      UserSelectionConfiguratorCompositionHelper.AddComposition(model, "ResultPage", root);
    }

    /// <summary>
    /// Option names here must match the keys built by GetConvertedSettings, including the spelling
    /// "GuardIntervall". InternalCountryIso is not filled by conversion.
    /// </summary>
    private void CreateSettingsPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
      var settingsPage = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "SettingsPage", root);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Country", settingsPage, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "InternalCountryIso", settingsPage, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "IeeeStandard", settingsPage, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "WlanChannel", settingsPage, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ProfiNet", settingsPage, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ChannelWidth", settingsPage, this);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "GuardIntervall", settingsPage, this);
    }

    private static void CreateSummaryPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
      UserSelectionConfiguratorCompositionHelper.AddComposition(model, "SummaryPage", root);
    }

    private void CreateWlanStretchPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
      var wlan = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "WlanStretchPage", root);

      // The antenna distance is limited to the range 0 to 9999.
      UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "AntennaDistance", wlan, this, 0, 9999);
      UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "RadiusFresnelZone", wlan, this, 0, double.MaxValue, 2, false, true);
      UserSelectionConfiguratorCompositionHelper.AddOptionDouble(model, "FreeSpaceLoss", wlan, this, 0, double.MaxValue, 2, false, true);
      UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "DataRate", wlan, this);
    }

    private static IEnumerable<IArticleAction> GetArticleActions(WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos)
    {
      yield return new Core.ArticleActions.DeviceArticles(wlanDistanceConfiguratorMetaInfos);
      yield return new Core.ArticleActions.AntennaArticles(wlanDistanceConfiguratorMetaInfos);
      yield return new Core.ArticleActions.CableArticles(wlanDistanceConfiguratorMetaInfos);
    }

    /// <summary>
    /// Returns an empty list when either the device or its antenna is missing. Otherwise each
    /// property becomes an entry only when it is a non-empty string. A value of another type yields
    /// null from the as cast and is skipped.
    /// </summary>
    private IEnumerable<KeyValuePair<string, string>> GetConvertedAntenna(Accessory oldDevice,
      Article oldAntenna, string nameAntenna)
    {
      if ((null == oldDevice) || (null == oldAntenna))
      {
        return new List<KeyValuePair<string, string>>();
      }

      var result = new List<KeyValuePair<string, string>>();

      var mlfb = oldAntenna.Mlfb;
      // The antenna count is read from the device accessory, not from the antenna article.
      var amount = oldDevice.GetProperty("AmountAntenna");
      // Legacy property names differ from the option names: ControlCabinetFeedthroughEnabled feeds
      // PanelFeedthrough and AntennaOutsideEnabled feeds LightningProtection.
      var panelFeedthrough = oldAntenna.GetProperty("ControlCabinetFeedthroughEnabled");
      var lightningProtection = oldAntenna.GetProperty("AntennaOutsideEnabled");
      var cableAccessPointToAntenna = oldAntenna.GetProperty("AccessPointToAntennaLength");
      var cableAccessPointToPanelFeedthrough = oldAntenna.GetProperty("AccessPointToControllCabinetFeedthroughLength");
      var cableAccessPointToLightningProtection = oldAntenna.GetProperty("AccessPointToLightningProtectionLength");
      var cablePanelFeedthroughToAntenna = oldAntenna.GetProperty("ControllCabinetFeedthroughToAntennaLength");
      var cablePanelFeedthroughToLightningProtection = oldAntenna.GetProperty("ControllCabinetFeedthroughToLightningProtectionLength");
      var cableLightningProtectionToAntenna = oldAntenna.GetProperty("LightningProtectionToAntennaLength");

      if (!string.IsNullOrEmpty(mlfb))
      {
        result.Add(new KeyValuePair<string, string>(BuildGraphicsTreeId(nameAntenna, "AntennaMlfb"), mlfb));
      }
      if (!string.IsNullOrEmpty(amount as string))
      {
        result.Add(new KeyValuePair<string, string>(BuildGraphicsTreeId(nameAntenna, "AntennaAmount"), amount as string));
      }
      if (!string.IsNullOrEmpty(panelFeedthrough as string))
      {
        result.Add(new KeyValuePair<string, string>(BuildGraphicsTreeId(nameAntenna, "PanelFeedthrough"), panelFeedthrough as string));
      }
      if (!string.IsNullOrEmpty(lightningProtection as string))
      {
        result.Add(new KeyValuePair<string, string>(BuildGraphicsTreeId(nameAntenna, "LightningProtection"), lightningProtection as string));
      }
      if (!string.IsNullOrEmpty(cableAccessPointToAntenna as string))
      {
        result.Add(new KeyValuePair<string, string>(BuildGraphicsTreeId(nameAntenna, "CableAccessPointToAntenna"), cableAccessPointToAntenna as string));
      }
      if (!string.IsNullOrEmpty(cableAccessPointToPanelFeedthrough as string))
      {
        result.Add(new KeyValuePair<string, string>(BuildGraphicsTreeId(nameAntenna, "CableAccessPointToPanelFeedthrough"), cableAccessPointToPanelFeedthrough as string));
      }
      if (!string.IsNullOrEmpty(cableAccessPointToLightningProtection as string))
      {
        result.Add(new KeyValuePair<string, string>(BuildGraphicsTreeId(nameAntenna, "CableAccessPointToLightningProtection"), cableAccessPointToLightningProtection as string));
      }
      if (!string.IsNullOrEmpty(cablePanelFeedthroughToAntenna as string))
      {
        result.Add(new KeyValuePair<string, string>(BuildGraphicsTreeId(nameAntenna, "CablePanelFeedthroughToAntenna"), cablePanelFeedthroughToAntenna as string));
      }
      if (!string.IsNullOrEmpty(cablePanelFeedthroughToLightningProtection as string))
      {
        result.Add(new KeyValuePair<string, string>(BuildGraphicsTreeId(nameAntenna, "CablePanelFeedthroughToLightningProtection"), cablePanelFeedthroughToLightningProtection as string));
      }
      if (!string.IsNullOrEmpty(cableLightningProtectionToAntenna as string))
      {
        result.Add(new KeyValuePair<string, string>(BuildGraphicsTreeId(nameAntenna, "CableLightningProtectionToAntenna"), cableLightningProtectionToAntenna as string));
      }

      return result;
    }

    /// <summary>
    /// Maps a participant accessory to its device MLFB and transmit power attenuation under the
    /// given device page. A missing device gives an empty list, and empty values are omitted.
    /// </summary>
    private static IEnumerable<KeyValuePair<string, string>> GetConvertedDevice(Accessory oldDevice, string participantName)
    {
      if (null == oldDevice)
      {
        return new List<KeyValuePair<string, string>>();
      }

      var result = new List<KeyValuePair<string, string>>();

      var mlfb = oldDevice.Mlfb;
      var transmitPowerAttenuation = oldDevice.GetProperty("TransmitPowerAttenuation");

      if (!string.IsNullOrEmpty(mlfb))
      {
        result.Add(new KeyValuePair<string, string>(BuildGraphicsTreeId(participantName, "DeviceMlfb"), mlfb));
      }
      if (!string.IsNullOrEmpty(transmitPowerAttenuation as string))
      {
        result.Add(new KeyValuePair<string, string>(BuildGraphicsTreeId(participantName, "TransmitPowerAttenuation"),
          transmitPowerAttenuation as string));
      }

      return result;
    }

    /// <summary>
    /// Only accessories carrying a WlanParticipant property are considered. The value 0 selects
    /// participant one and 1 selects participant two. SingleOrDefault throws if two accessories
    /// share the same index.
    /// </summary>
    private IEnumerable<KeyValuePair<string, string>> GetConvertedDevices(ISolutionGraph solutionGraph, Device identifiable)
    {
      var result = new List<KeyValuePair<string, string>>();
      var accessories = solutionGraph
        .GetAccessories(identifiable)
        .ToList()
        .Where(accessory => null != accessory.GetProperty("WlanParticipant"))
        .ToList();
      var oldDevice1 = accessories.SingleOrDefault(oldDevice => InvariantCultureConverter.StringToInt(oldDevice.GetProperty("WlanParticipant") as string) == 0);
      var oldDevice2 = accessories.SingleOrDefault(oldDevice => InvariantCultureConverter.StringToInt(oldDevice.GetProperty("WlanParticipant") as string) == 1);

      // Ends up holding the higher data rate of the two participants. For example, "54" on device
      // one and "150" on device two gives "150".
      var dataRate = string.Empty;

      if (null != oldDevice1)
      {
        result.AddRange(GetConvertedDevice(oldDevice1, "DevicePage1"));
        var accessoriesDevice1 = oldDevice1.GetAccessories(solutionGraph);
        // The antenna is the first accessory of this device whose MLFB belongs to the Antenna
        // article group. With none, GetConvertedAntenna returns nothing for this page.
        var oldAntenna1 = accessoriesDevice1
          .FirstOrDefault((Accessory accessory) => IsAntenna(_wlanDistanceConfiguratorMetaInfos.ProductService, accessory));
        result.AddRange(GetConvertedAntenna(oldDevice1, oldAntenna1, "AntennaPage1"));
        dataRate = oldDevice1.GetProperty("DataRate") as string;
      }

      if (null != oldDevice2)
      {
        result.AddRange(GetConvertedDevice(oldDevice2, "DevicePage2"));
        var accessoriesDevice2 = oldDevice2.GetAccessories(solutionGraph);
        var oldAntenna2 = accessoriesDevice2
          .FirstOrDefault((Accessory accessory) => IsAntenna(_wlanDistanceConfiguratorMetaInfos.ProductService, accessory));
        result.AddRange(GetConvertedAntenna(oldDevice2, oldAntenna2, "AntennaPage2"));
        var dataRate2 = oldDevice2.GetProperty("DataRate");
        // Device two's rate replaces device one's only when it is a non-empty string and
        // numerically larger under invariant culture.
        if (!string.IsNullOrEmpty(dataRate2 as string) && (
          InvariantCultureConverter.StringToDouble(dataRate2 as string) > InvariantCultureConverter.StringToDouble(dataRate)))
        {
          dataRate = dataRate2 as string;
        }

        // The data rate entry is written only when a second participant exists. A lone first
        // participant contributes no DataRate value.
        result.Add(new KeyValuePair<string, string>(BuildGraphicsTreeId("WlanStretchPage", "DataRate"), dataRate));
      }

      return result;
    }

    /// <summary>
    /// Reads the settings stored on the old device itself. Some stored values are translated into
    /// the text ids the settings options use rather than copied verbatim.
    /// </summary>
    private IEnumerable<KeyValuePair<string, string>> GetConvertedSettings(Device identifiable)
    {
      var result = new List<KeyValuePair<string, string>>();

      var country = identifiable.GetProperty("Country");
      // The stored WlanStandard property feeds the IeeeStandard option.
      var ieeeStandard = identifiable.GetProperty("WlanStandard");
      var wlanChannel = identifiable.GetProperty("WlanChannel");
      var profiNetEnabled = identifiable.GetProperty("Profinet");
      var channelWidth = identifiable.GetProperty("ChannelWidth");
      var guardInterval = identifiable.GetProperty("GuardInterval");

      if (!string.IsNullOrEmpty(country as string))
      {
        result.Add(new KeyValuePair<string, string>(BuildSettingsId("Country"), country as string));
      }
      if (!string.IsNullOrEmpty(ieeeStandard as string))
      {
        result.Add(new KeyValuePair<string, string>(BuildSettingsId("IeeeStandard"), ieeeStandard as string));
      }
      if (!string.IsNullOrEmpty(wlanChannel as string))
      {
        result.Add(new KeyValuePair<string, string>(BuildSettingsId("WlanChannel"), wlanChannel as string));
      }
      if (!string.IsNullOrEmpty(profiNetEnabled as string))
      {
        // The stored string is parsed as a bool. True selects the ProfinetIPcf text id; anything
        // parsed as false selects ProfinetDcf.
        var profiNetString = InvariantCultureConverter.StringToBool(profiNetEnabled as string) ? ProfinetPair.ProfinetIPcf.TextId : ProfinetPair.ProfinetDcf.TextId;
        result.Add(new KeyValuePair<string, string>(BuildSettingsId("ProfiNet"), profiNetString));
      }
      if (!string.IsNullOrEmpty(channelWidth as string))
      {
        // Picks the single known channel width whose text contains the stored value. No match
        // yields null, which is still added as the value. More than one match makes
        // SingleOrDefault throw.
        var channelWidthString = Cyravex.Business.SelectionTool.Specific.WlanDistanceConfigurator.CsvResourceConstants.ChannelWidths.GetChannelWidths()
          .SingleOrDefault((string chanWidth) =>
          {
            return chanWidth.Contains(channelWidth as string);
          });
        result.Add(new KeyValuePair<string, string>(BuildSettingsId("ChannelWidth"), channelWidthString));
      }
      if (!string.IsNullOrEmpty(guardInterval as string))
      {
        // Matches the stored string against each pair's interval formatted with invariant culture
        // and takes its text id. With no match the null-conditional yields null, and that null is
        // still added.
        var guardIntervalString = GuardIntervalPair.GetGuardIntervalList().SingleOrDefault
          ((GuardIntervalPair g) => InvariantCultureConverter.IntToString(g.Interval) == guardInterval as string)?.TextId;
        result.Add(new KeyValuePair<string, string>(BuildSettingsId("GuardIntervall"), guardIntervalString));
      }

      return result;
    }

    /// <summary>
    /// Yields the triggered actions in a fixed order: graphic assume-configuration, the settings
    /// actions, the graphic initialise and calculate actions, then the dialog action.
    /// </summary>
    private IEnumerable<Core.WlanDistanceConfiguratorTriggeredAction> GetTriggeredActions(WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos)
    {
      yield return new Core.TriggeredActions.Graphic.AssumeCurrentConfiguration(wlanDistanceConfiguratorMetaInfos);

      yield return new Core.TriggeredActions.Settings.InitializeDefaultSettingsList(wlanDistanceConfiguratorMetaInfos);
      yield return new Core.TriggeredActions.Settings.SetSettingsAfterChange(wlanDistanceConfiguratorMetaInfos);
      yield return new Core.TriggeredActions.Settings.InternalCountryIso(wlanDistanceConfiguratorMetaInfos);

      yield return new Core.TriggeredActions.Graphic.InitializeWlanStretch(wlanDistanceConfiguratorMetaInfos);
      yield return new Core.TriggeredActions.Graphic.ResetAntennaAndDeviceByIeee(wlanDistanceConfiguratorMetaInfos);
      yield return new Core.TriggeredActions.Graphic.InitializeDeviceProperties(wlanDistanceConfiguratorMetaInfos);
      yield return new Core.TriggeredActions.Graphic.CalculateSignalStrength(wlanDistanceConfiguratorMetaInfos);
      yield return new Core.TriggeredActions.Graphic.InitializeAntenna(wlanDistanceConfiguratorMetaInfos);
      // The only action that receives the radio licence dictionary loaded in the constructor.
      yield return new Core.TriggeredActions.Graphic.InitializeAntennaProperties(wlanDistanceConfiguratorMetaInfos, _radioLicences);
      yield return new Core.TriggeredActions.Graphic.InitializeCables(wlanDistanceConfiguratorMetaInfos);
      yield return new Core.TriggeredActions.Graphic.CalculateStreams(wlanDistanceConfiguratorMetaInfos);
      yield return new Core.TriggeredActions.Graphic.InitializeDataRate(wlanDistanceConfiguratorMetaInfos);

      yield return new Core.TriggeredActions.Dialog.InitializeSelectionDialog(wlanDistanceConfiguratorMetaInfos);
    }

    /// <summary>
    /// The cast throws InvalidCastException for a business object that is not a Device. Devices of
    /// any other type id yield an empty sequence.
    /// </summary>
    public override IEnumerable<KeyValuePair<string, string>> ConvertOldProjectDevice(Cyravex.Business.Model.IBusinessObject identifiable)
    {
      var device = (Device)identifiable;
      if (device.DeviceTypeId != "IWLAN_DistanceCalculator")
      {
        return Enumerable.Empty<KeyValuePair<string, string>>();
      }

      var result = new List<KeyValuePair<string, string>>();
      // Pairs are collected in order: settings first, then participant devices and antennas, then
      // the antenna distance.
      var settings = GetConvertedSettings(device);
      result.AddRange(settings);
      var devices = GetConvertedDevices(_wlanDistanceConfiguratorMetaInfos.SolutionGraph, device);
      result.AddRange(devices);
      var antennaDistance = device.GetProperty("AntennaDistance");

      if (!string.IsNullOrEmpty(antennaDistance as string))
      {
        result.Add(new KeyValuePair<string, string>(BuildGraphicsTreeId("WlanStretchPage", "AntennaDistance"), antennaDistance as string));
      }

      return result;
    }

    /// <summary>
    /// The tree built by CreateRootGraph contains no lists, so any request for a list element view
    /// model is treated as an unknown list type and throws.
    /// </summary>
    public override ListElementViewModel CreateNewListElementViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel)
    {
      var parentName = core.GetParentList(listElementModel).Name;
      throw new WlanDistanceConfiguratorException("Tried to create ViewModel for unknown list type.");
    }

    /// <summary>
    /// Creates a new graph on each call, with a root named WlanDistanceConfigurator. The root name
    /// must match the first segment of the ids built by BuildGraphicsTreeId and BuildSettingsId.
    /// </summary>
    public IGraph CreateRootGraph()
    {
      var graph = new GraphFactory().CreateGraph();
      graph.RaiseAggregatesObjectChanged = true;

      var root = UserSelectionConfiguratorCompositionHelper.AddRoot(graph, "WlanDistanceConfigurator");
      // Compositions are added under the root in this order: settings, graphics, result, summary.
      // The result and summary pages carry no options.
      CreateSettingsPage(graph, root);
      CreateGraphicsPage(graph, root);
      CreateResultPage(graph, root);
      CreateSummaryPage(graph, root);
      return graph;
    }

    /// <summary>
    /// Like CreateNewListElementViewModel, this always throws, because the tree defines no list
    /// types.
    /// </summary>
    public override void InitializeListElement(IGraph model, UserSelectionConfiguratorList list, UserSelectionConfiguratorListElement element)
    {
      throw new WlanDistanceConfiguratorException("Tried to create list element for unknown list type.");
    }

    /// <summary>
    /// Public and static so the antenna lookups in GetConvertedDevices can call it. Classification
    /// relies solely on the product service's article group membership for the accessory's MLFB.
    /// </summary>
    public static bool IsAntenna(IProductService productService, Accessory accessory)
    {
      return productService.IsMemberOfArticleGroup(accessory.Mlfb, "Antenna");
    }
  }
}
