/*
 * Keeps drive-train state for a motor device in step with its networks in the graph. The read
 * helpers prefer a value from configuration consequences when one exists, and otherwise fall back
 * to the property stored on the device. UpdateDriveTrainNetworks removes every drive-train network
 * owned by the motor's group and rebuilds one network per motor–gearbox article pair when the
 * drive-train and explosion-protection rules allow it. It then writes the drive-train flag and
 * ATEX label back to the device, whether or not any networks were built.
 */
using SerializationHelper = Desktop.Common.Infrastructure.Commons.SerializationHelper;
using System;
using System.Collections.Generic;
using System.Linq;

using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.PlugIn.Types;

using Cyravex.Plugin;

using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;

using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Motor.PlugIn.Types;

public static class DriveTrainNetworkHelper
{
  /// <summary>
  /// The extension form passes no consequences, so the answer comes only from the stored
  /// IsDriveTrain flag.
  /// </summary>
  public static bool IsDriveTrainConfigured(this IReadOnlyPropertyContainer motor)
  {
    return IsDriveTrainConfigured(motor, null);
  }

  public static bool IsDriveTrainConfigured(IReadOnlyPropertyContainer motor, IConfigurationConsequence? configConsequences)
  {
    // The consequence value is used only when its key is present. A missing stored flag or a null
    // result makes the method return false.
    if (configConsequences?.PrimaryConsequenceDictionary.TryGetValue(ConfigurationConsequenceList.IsDriveTrain, out object? _) == true)
    {
      return CommonConfigurationConsequenceFunctions.GetBoolLimit(configConsequences, ConfigurationConsequenceList.IsDriveTrain);
    }

    return SerializationHelper.SerializationHelperCommons.RestoreBool(motor, "IsDriveTrain") == true;
  }

  public static string GetAtexLabelFromConfiguration(this IReadOnlyPropertyContainer motor)
  {
    return GetAtexLabelFromConfiguration(motor, null);
  }

  /// <summary>
  /// Uses the same precedence as IsDriveTrainConfigured. When neither source has a label, the
  /// result is an empty string, not null.
  /// </summary>
  public static string GetAtexLabelFromConfiguration(IReadOnlyPropertyContainer motor, IConfigurationConsequence? configConsequences)
  {
    if (configConsequences?.PrimaryConsequenceDictionary.TryGetValue(ConfigurationConsequenceList.ATEXlabel, out object? _) == true)
    {
      return CommonConfigurationConsequenceFunctions.GetStringLimit(configConsequences, ConfigurationConsequenceList.ATEXlabel);
    }

    return SerializationHelper.SerializationHelperCommons.RestoreString(motor, "ATEXlabel")
           ?? string.Empty;
  }

  public static bool IsExplosionProtected(IReadOnlyPropertyContainer axis)
  {
    ExplosionProtectionGasPortfolio? explosionProtectionGas = SerializationHelper.SerializationHelperCommons.RestoreEnum<ExplosionProtectionGasPortfolio>(axis, "ExplosionProtectionGas");
    ExplosionProtectionDustPortfolio? explosionProtectionDust = SerializationHelper.SerializationHelperCommons.RestoreEnum<ExplosionProtectionDustPortfolio>(axis, "ExplosionProtectionDust");

    // A stored value equal to the enum's default counts as not protected, just like a missing
    // value. Either the gas setting or the dust setting alone is enough to make the axis
    // protected.
    if (explosionProtectionDust.HasValue && explosionProtectionDust.Value != default(ExplosionProtectionDustPortfolio)
        || explosionProtectionGas.HasValue && explosionProtectionGas.Value != default(ExplosionProtectionGasPortfolio))
    {
      return true;
    }

    return false;
  }

  /// <summary>
  /// A null graph or motor returns early, so nothing on the device is written either.
  /// </summary>
  public static void UpdateDriveTrainNetworks(this IGraph graphAccessor, IDevice motor, bool isDriveTrain, string atexLabel, int numberOfMotors)
  {
    if (graphAccessor == null)
    {
      return;
    }

    if (motor == null)
    {
      return;
    }


    // Network names follow the pattern groupId#index. For example, group "G1" owns "G1#0", "G1#1"
    // and so on.
    string networkNameBase = BuildNetworkName(motor);

    // Prefix match on the base followed by the index separator, so only this device's networks
    // are found.
    List<INetwork> driveTrainNetworks = graphAccessor.GetNetworks().Where(x => x.Type == NetworkType.DriveTrain && x.Name.StartsWith(networkNameBase + "#")).ToList();

    DisconnectAndRemoveDriveTrainNetworks(graphAccessor, driveTrainNetworks);

    bool isExProtected = IsExplosionProtected(motor.GetGroup());
    // The label is normalized the same way as the dictionary keys: spaces are removed and the text
    // is upper-cased, so spacing and letter case do not matter. A null or unknown label gives
    // false, and atexCode is left at 0.
    bool isAtexLabelValid = AtexLabelsToAtexCodes.TryGetValue(atexLabel?.Replace(" ", "").ToUpper() ?? string.Empty, out int atexCode);

    // An explosion-protected axis with an unrecognized label gets no networks, because the old
    // ones were already removed above.
    if (isDriveTrain && (!isExProtected || isAtexLabelValid))
    {
      driveTrainNetworks = ConnectDriveTrainNetworks(graphAccessor, networkNameBase, motor);
      StoreNetworkProperties(driveTrainNetworks, isExProtected, atexCode);
    }

    // This runs on every path, so the device always reflects the requested flag and label even
    // when no networks were created.
    StoreDriveTrainPropertiesToDevice(motor, isDriveTrain, atexLabel);
  }

  private static string BuildNetworkName(IReadOnlyDevice motorDevice)
  {
    // A device with no group gives an empty base. The search prefix then becomes just "#", which
    // matches any drive-train network whose name starts with "#".
    return motorDevice.GetGroup()?.Id ?? "";
  }

  private static void DisconnectAndRemoveDriveTrainNetworks(IGraph graphAccessor, List<INetwork> driveTrainNetworks)
  {
    foreach (INetwork network in driveTrainNetworks)
    {
      DisconnectDriveTrainNetwork(network);
      graphAccessor.Remove(network);
    }
  }

  private static void DisconnectDriveTrainNetwork(INetwork driveTrainNetwork)
  {
    if (driveTrainNetwork != null)
    {
      // The connected articles are copied to a list first, so disconnecting does not change the
      // sequence being iterated.
      foreach (IArticle? connectedArticle in driveTrainNetwork.GetConnectedArticles().ToList())
      {
        driveTrainNetwork.Disconnect(connectedArticle);
      }
    }
  }

  private static List<INetwork> ConnectDriveTrainNetworks(IGraph graphAccessor, string networkNameBase, IDevice motor)
  {
    List<INetwork> driveTrainNetwork = new();

    // Only generic articles from the containers typed "Motor" and "AdapterGearbox" take part. If
    // either container is missing, the result is null and no networks are built.
    List<IArticle>? motorArticles = motor.GetContainers().FirstOrDefault(x => x.ContainerType == "Motor")?
      .GetArticles().Where(x => x.GetArticleType() == ArticleType.Generic).ToList();

    List<IArticle>? gearboxArticles = motor.GetContainers().FirstOrDefault(x => x.ContainerType == "AdapterGearbox")?
      .GetArticles().Where(x => x.GetArticleType() == ArticleType.Generic).ToList();

    if (motorArticles is null || gearboxArticles is null)
    {
      return driveTrainNetwork;
    }

    if (!motorArticles.Any() || !gearboxArticles.Any())
    {
      return driveTrainNetwork;
    }

    // Pairing is by position, so both lists must have the same length. Otherwise nothing is
    // connected and an empty list is returned.
    if (motorArticles.Count != gearboxArticles.Count)
    {
      return driveTrainNetwork;
    }

    // Example: two motor articles and two gearbox articles give networks "G1#0" (motor 0 with
    // gearbox 0) and "G1#1" (motor 1 with gearbox 1).
    for (int i = 0; i < motorArticles.Count; i++)
    {
      string networkName = networkNameBase + "#" + i;
      INetwork network = graphAccessor.CreateNetwork(networkName, NetworkType.DriveTrain);
      network.Connect(motorArticles[i]);
      network.Connect(gearboxArticles[i]);
      driveTrainNetwork.Add(network);
    }

    return driveTrainNetwork;
  }

  private static void StoreNetworkProperties(List<INetwork> networks, bool isExProtected, int atexCode)
  {
    foreach (INetwork network in networks)
    {
      StoreNetworkProperty(network, isExProtected, atexCode);
    }
  }

  private static void StoreNetworkProperty(IPropertyContainer network, bool isExProtected, int atexCode)
  {
    if (network == null)
    {
      return;
    }

    // On an unprotected axis any ATEXcode on the network is removed, so the 0 code passed in for
    // an unknown label is never stored.
    if (!isExProtected)
    {
      SerializationHelper.SerializationHelperCommons.DeleteInt(network, "ATEXcode");

      return;
    }

    // The code is written only when it differs from the stored value, including when no value is
    // stored yet.
    if (SerializationHelper.SerializationHelperCommons.RestoreInt(network, "ATEXcode") != atexCode)
    {
      SerializationHelper.SerializationHelperCommons.StoreInt(network, "ATEXcode", atexCode);
    }
  }

  private static void StoreDriveTrainPropertiesToDevice(IPropertyContainer motor, bool isDriveTrain, string atexLabel)
  {
    // The flag is updated when missing or different from the requested value.
    if (SerializationHelper.SerializationHelperCommons.RestoreBool(motor, "IsDriveTrain") != isDriveTrain)
    {
      SerializationHelper.SerializationHelperCommons.StoreBool(motor, "IsDriveTrain", isDriveTrain);
    }

    // A null or empty label removes the stored ATEXlabel instead of storing an empty value.
    if (string.IsNullOrEmpty(atexLabel))
    {
      SerializationHelper.SerializationHelperCommons.DeleteString(motor, "ATEXlabel");
      return;
    }

    // The comparison is ordinal, so a label that differs only in letter case or spacing is still
    // rewritten, even though it would resolve to the same code.
    if (!string.Equals(SerializationHelper.SerializationHelperCommons.RestoreString(motor, "ATEXlabel"), atexLabel, StringComparison.Ordinal))
    {
      SerializationHelper.SerializationHelperCommons.StoreString(motor, "ATEXlabel", atexLabel);
    }
  }

  /// <summary>
  /// Keys are normalized the same way as the lookup in UpdateDriveTrainNetworks and map to the
  /// integer codes written to each network's ATEXcode property. The initializer throws if two
  /// labels normalize to the same key.
  /// </summary>
  private static readonly Dictionary<string, int> AtexLabelsToAtexCodes = new()
  {
    { "Ex II 2G Ex db IIB T4 Gb".Replace(" ", "").ToUpper(), 1 },
    { "Ex II 2G Ex db eb IIB T4 Gb".Replace(" ", "").ToUpper(), 2 },
    { "Ex II 2G Ex eb IIB T3 Gb".Replace(" ", "").ToUpper(), 3 },
    { "Ex II 2G Ex db IIC T4 Gb".Replace(" ", "").ToUpper(), 4 },
    { "Ex II 2G Ex db eb IIC T4".Replace(" ", "").ToUpper(), 5 },
    { "Ex II 2G Ex eb IIC T3 Gb".Replace(" ", "").ToUpper(), 6 },
    { "Ex II 3G Ex ec IIB T3 Gc".Replace(" ", "").ToUpper(), 7 },
    { "Ex II 3G Ex ec IIC T3 Gc".Replace(" ", "").ToUpper(), 8 },
    { "Ex II 2D Ex tb IIIC T 120°C Db".Replace(" ", "").ToUpper(), 9 },
    { "Ex II 3D Ex tc IIIB T120°C Dc".Replace(" ", "").ToUpper(), 10 },
    { "Ex II 2G Ex db IIB T4 Gb // Ex II 2D Ex tb IIIC T130°C Db".Replace(" ", "").ToUpper(), 11 },
    { "Ex II 2G Ex db eb IIB T4 Gb // Ex II 2D Ex tb IIIC T130°C Db".Replace(" ", "").ToUpper(), 12 },
    { "Ex II 2G Ex eb IIB T3 Gb // Ex II 2D Ex tb IIIC T130°C Db".Replace(" ", "").ToUpper(), 13 },
    { "Ex II 2G Ex db IIC T4 Gb // Ex II 2D Ex tb IIIC T130°C Db".Replace(" ", "").ToUpper(), 14 },
    { "Ex II 2G Ex db eb IIC T4 // Ex II 2D Ex tb IIIC T130°C Db".Replace(" ", "").ToUpper(), 15 },
    { "Ex II 2G Ex eb IIC T3 Gb // Ex II 2D Ex tb IIIC T130°C Db".Replace(" ", "").ToUpper(), 16 },
    { "Ex II 3G Ex ec IIB T3 Gc // Ex II 3D Ex tc IIIB T130°C Dc".Replace(" ", "").ToUpper(), 17 },
    { "Ex II 3G Ex ec IIC T3 Gc // Ex II 3D Ex tc IIIB T130°C Dc".Replace(" ", "").ToUpper(), 18 },
    { "Ex II 3G Ex nA IIB T3 Gc".Replace(" ", "").ToUpper(), 19 },
    { "Ex II 3G Ex tc IIB T3 Dc".Replace(" ", "").ToUpper(), 20 },
  };
}
