/*
 * Upgrades a persisted project graph from the 2025.10 layout to the 2025.11 layout by rewriting
 * properties, article numbers and groups in place. DoMigration runs a fixed sequence of passes.
 * Each pass scans the graph for axis groups, rotary or alien motors, converter devices or encoder
 * cable containers, and changes only those whose stored values match the old form. The passes
 * share state only through the graph, so their order matters. The article-number rewrite runs
 * before the Z-option pass, which reads the rewritten numbers. Missing safety sensing values are
 * created before the double-encoder check reads them. A separate static helper maps a supply
 * voltage and phase count to a standard supply voltage.
 */
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.V2025_10VersionObjects;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Multiaxis.Plugin.Types.MultiAxisGroup;
using Desktop.Motor.PlugIn.Types.Alien;
using Desktop.Common.PlugIn.Types;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.Common.Infrastructure.ProjectMigration;

public sealed class MigratorFromVersion2025_10_ToVersion2025_11 : IMigrationStep
{
   /// <summary>
   /// Property keys on axis groups: the sensing setting is stored as an int and the safety
   /// functions as a flag enum.
   /// </summary>
   public const string AxisGraphPropertyNames_SafetyActualValueSensing = "SafetyActualValueSensing";
   public const string AxisGraphPropertyNames_SafetyFunctions = "SafetyFunctions";

   private const string DeviceTypeIdProperty = "DeviceTypeId";
   /// <summary>
   /// Matched as text against a device's DeviceTypeId property, so it must equal the stored string
   /// exactly.
   /// </summary>
   private const string FrequencyConverterDeviceTypeId = "6c3a21bd-66f1-11e7-9598-0800200c9a66";
   private const string MotorModuleDeviceTypeId = "6c3a96ea-66f1-11e7-9598-0800200c9a66";

   public void DoMigration(IGraph graph)
   {
      // Rejects a null graph before any pass touches it.
      Precondition.IsNotNull(graph, nameof(graph));

      // Must run before Migrate1EV1ZOpt, which then sees article numbers whose index 10 has
      // already been replaced.
      Migrate1EV1Mlfb(graph);
      Migrate1EV1ZOpt(graph);
      // Gives every axis group a sensing value, so the double-encoder pass below finds one on each
      // group.
      CreateMissingSafetyProperties(graph);
      MigrateConverterPersistence(graph);
      MigrateAllDmsSafetyProperties(graph);
      MigrateAlienMotorSafetyProperties(graph);
      MigrateMotorSolutionFromAxis(graph);
      MigratedSafetyDeselectSlaWhen2EncoderSelected(graph);
   }

   /// <summary>
   /// Resets the sensing setting to None on axis groups that use the double encoder system and
   /// whose safety flags include SLA. Groups missing either property, or using another sensing
   /// mode, are left as they are.
   /// </summary>
   private void MigratedSafetyDeselectSlaWhen2EncoderSelected(IGraph graph)
   {
      foreach (var axisGroup in graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToList())
      {
         var slavSetting = SerializationHelperCommons.RestoreInt(axisGroup, AxisGraphPropertyNames_SafetyActualValueSensing);
         if (!slavSetting.HasValue)
         {
            continue;
         }

         // The stored int goes through the portfolio mapper, and ToPersisted is used when writing
         // back, so both directions use the same encoding.
         var slav = PortfolioPersistenceMapper.ToSafetyActualValueSensing(slavSetting.Value);
         if (slav != SafetyActualValueSensing.DoubleEncoderSystem)
         {
            continue;
         }

         var safetyFunctions = SerializationHelperCommons.RestoreEnum<PersistedSafetyFunctions>(axisGroup, AxisGraphPropertyNames_SafetyFunctions);
         if (!safetyFunctions.HasValue)
         {
            continue;
         }

         // HasFlag tests only the SLA bit, so other selected functions do not matter; for example,
         // SLA combined with any other flag still triggers the reset.
         var hasEncoderSafety = safetyFunctions.Value.HasFlag(PersistedSafetyFunctions.SLA);
         if (hasEncoderSafety)
         {
            var newNoneSLav = PortfolioPersistenceMapper.ToPersisted(SafetyActualValueSensing.None);
            SerializationHelperCommons.StoreInt(axisGroup, AxisGraphPropertyNames_SafetyActualValueSensing, newNoneSLav);
         }
      }
   }

   /// <summary>
   /// Defaults the encoder usability flags on both machine encoder cable containers, then removes
   /// control electronics groups from coupled single-axis multi-axis groups.
   /// </summary>
   private static void MigrateAllDmsSafetyProperties(IGraph graph)
   {
      MigrateSingleDmsSafetyProperties(graph, ContainerType_CableFirstMachineEncoderConnection);

      MigrateSingleDmsSafetyProperties(graph, ContainerType_CableSecondMachineEncoderConnection);

      RemoveCeGroupsFromCoupledSingleAxisGroups(graph);
   }

   public const string ContainerType_CableFirstMachineEncoderConnection = "FirstMachineEncoderConnection";
   public const string ContainerType_CableSecondMachineEncoderConnection = "SecondMachineEncoderConnection";
   public const string UsableAsSingleSafetyEncoder = "UsableAsSingleSafetyEncoder";
   public const string UsableForDualEncoderSafety = "UsableForDualEncoderSafety";
   public const string UsableAsSingleStandardEncoder = "UsableAsSingleStandardEncoder";

   /// <summary>
   /// Selects article containers by an exact ContainerType match.
   /// </summary>
   private static void MigrateSingleDmsSafetyProperties(IGraph graph, string containerType)
   {
      foreach (var cable in graph.GetArticleContainers().Where(x => x.ContainerType == containerType))
      {
         MigrateSafetyProperties(cable);
      }
   }

   /// <summary>
   /// Alien motors receive the same two encoder usability defaults as the encoder cable containers.
   /// </summary>
   private void MigrateAlienMotorSafetyProperties(IGraph graph)
   {
      foreach (var alienMotor in graph.GetDevices().Where(d => d.DeviceType.Equals(AlienMotorDeviceType.GetInstance())))
      {
         MigrateSafetyProperties(alienMotor);
      }
   }

   /// <summary>
   /// Writes false only where a property is null or empty, so an existing true or false is kept. A
   /// container with neither property ends up with both stored as false.
   /// </summary>
   private static void MigrateSafetyProperties(IPropertyContainer container)
   {
      if (string.IsNullOrEmpty(container.GetProperty(UsableAsSingleSafetyEncoder)))
      {
         SerializationHelperCommons.StoreBool(container, UsableAsSingleSafetyEncoder, false);
      }

      if (string.IsNullOrEmpty(container.GetProperty(UsableForDualEncoderSafety)))
      {
         SerializationHelperCommons.StoreBool(container, UsableForDualEncoderSafety, false);
      }
   }

   public const string AxisGraphPropertyNames_MotorSolution = "MotorSolution";
   public const string MotorGraphPropertyNames_MotorSolution = "MotorSolution";

   /// <summary>
   /// Changes the motor only when the axis group holds Standalone2025Two and the motor still holds
   /// Standalone2021One. Any other pairing, a missing value or an axis group without a matching
   /// motor is skipped.
   /// </summary>
   private void MigrateMotorSolutionFromAxis(IGraph graph)
   {
      //standalone2021One to standalone2025Two needs migration

      foreach (var axisGroup in graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToList())
      {
         var motorDeviceTypeId = RotaryMotorDeviceType.SizerDeviceTypeId.ToString();
         // Only the first device whose type id equals the rotary motor id string is considered;
         // further motors in the same group are not changed.
         var motorDevice = axisGroup.GetDevices().FirstOrDefault(d => d.DeviceType.DeviceTypeId == motorDeviceTypeId);
         if (motorDevice == null)
         {
            continue;
         }

         var axisSetting = SerializationHelperCommons.RestoreEnum<MotorSolution>(axisGroup, AxisGraphPropertyNames_MotorSolution);
         if (axisSetting is not { } || axisSetting != MotorSolution.Standalone2025Two)
         {
            continue;
         }

         var motorSetting = SerializationHelperCommons.RestoreEnum<MotorSolution>(motorDevice, MotorGraphPropertyNames_MotorSolution);
         if (motorSetting is not { } || motorSetting != MotorSolution.Standalone2021One)
         {
            continue;
         }

         SerializationHelperCommons.StoreEnum(motorDevice, MotorGraphPropertyNames_MotorSolution, MotorSolution.Standalone2025Two);
      }
   }

   /// <summary>
   /// Both the matching multi-axis groups and their child control electronics groups are copied
   /// into arrays before Remove is called, so removal does not happen while the graph's sequences
   /// are being enumerated.
   /// </summary>
   private static void RemoveCeGroupsFromCoupledSingleAxisGroups(IGraph graph)
   {
      foreach (var multiAxisGroup in graph.GetExtensibleGroups(MultiAxisGroupType.GetInstance())
                                          .Where(IsCoupledSingleAxisGroup)
                                          .ToArray())
      {
         var controlElectronicGroups = multiAxisGroup
                                       .GetGroups()
                                       .Where(IsControlElectronicsGroup)
                                       .ToArray();

         graph.Remove(controlElectronicGroups);
      }
   }

   private static readonly string MultiAxisGroupKind = "MultiAxisGroupKind";

   private static bool IsCoupledSingleAxisGroup(IExtensibleGroup group)
   {
      var kind = SerializationHelperCommons.RestoreEnum<MultiAxisGroupKind>(group, MultiAxisGroupKind);
      // A missing kind property yields false instead of matching any default kind.
      var x = kind.HasValue && kind == Shared.Common.DomainModel.Commons.MultiAxisGroupKind.CoupledSingleAxis;
      return x;
   }

   /// <summary>
   /// Compared with the TypeId of the group's sizer type; a group whose type is not an ISizerGroup
   /// never matches.
   /// </summary>
   private static readonly Guid ControlElectronicsGroupTypeId = Guid.Parse("6c3abdf3-66f1-11e7-9598-0800200c9a66");

   private static bool IsControlElectronicsGroup(IGroup group)
   {
      if (group is IReadOnlyExtensibleGroup { Type: ISizerGroup sizerGroup } && sizerGroup.TypeId == ControlElectronicsGroupTypeId)
      {
         return true;
      }

      return false;
   }

   /// <summary>
   /// Picks frequency converters and motor modules by the text of their DeviceTypeId property, then
   /// flattens each one's dimensioning specifications.
   /// </summary>
   private static void MigrateConverterPersistence(IGraph graph)
   {
      var converters = graph.GetDevices().Where(x =>
      {
         var deviceTypeId = x.GetProperty(DeviceTypeIdProperty);
         return deviceTypeId == FrequencyConverterDeviceTypeId || deviceTypeId == MotorModuleDeviceTypeId;
      });

      foreach (var converter in converters)
      {
         MigrateDimensioningSpecifications(converter);
      }
   }

   private static void MigrateDimensioningSpecifications(IDevice device)
   {
      var deviceGraphPropertyNames_DimensioningSpecifications = "DimensioningSpecifications";

      var data = SerializationHelperCommons.RestoreString(device, deviceGraphPropertyNames_DimensioningSpecifications);
      // Once the old property is non-empty it is deleted, even when deserialization returns null.
      // In that case no replacement properties are written.
      if (!string.IsNullOrEmpty(data))
      {
         var dimensioningSpecifications = SerializationHelperCommons.DeserializeData<ConverterDimSpecs>(data);
         SerializationHelperCommons.DeleteString(device, deviceGraphPropertyNames_DimensioningSpecifications);
         if (dimensioningSpecifications == null)
         {
            return;
         }

         // Formatting uses the invariant culture, so the stored text does not depend on the
         // current culture; the two settings become separate device properties.
         device.SetProperty("DimSpecsConsiderIGBTServiceLife", Convert.ToString(dimensioningSpecifications.ConsiderIGBTServiceLife, CultureInfo.InvariantCulture)!);
         device.SetProperty("DimSpecsConsiderIGBTLowOutputFrequency", Convert.ToString(dimensioningSpecifications.ConsiderIGBTLowOutputFrequency, CultureInfo.InvariantCulture)!);
      }
   }

   private const string Legacy_OrderNumberBasetype = "OrdNmb_Basetype";
   private const string Legacy_DataIdBasetype = "DataIdOrderNumberBaseType";

   /// <summary>
   /// For rotary motors, both legacy order-number properties are rewritten when they start with
   /// 1EV1 and have at least 16 characters. Characters 0 to 7 are kept, positions 8 and 9 become
   /// ".A", and the rest from index 10 is kept. For example, a 16-character value keeps its first
   /// eight and last six characters with ".A" between them, so the length is unchanged.
   /// </summary>
   private static void Migrate1EV1Mlfb(IGraph graph)
   {
      var motors = graph.GetDevices().Where(d => d.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()));

      var propNames = new List<string>() { Legacy_OrderNumberBasetype, Legacy_DataIdBasetype };

      foreach (var motor in motors)
      {
         if (motor is null)
         {
            continue;
         }

         // 2. Migriere alle benötigten Property-Werte
         foreach (var propName in propNames)
         {
            var oldMlfb = SerializationHelperCommons.RestoreString(motor, propName);
            if (!string.IsNullOrEmpty(oldMlfb) && oldMlfb.StartsWith("1EV1") && oldMlfb.Length >= 16)
            {
               var newMlfb = oldMlfb.Substring(0, 8) + ".A" + oldMlfb.Substring(10);
               SerializationHelperCommons.StoreString(motor, propName, newMlfb);
            }
         }

         // The article numbers in the motor container are rewritten after that motor's properties.
         Migrate1EV1MlfbInArticles(motor);
      }
   }

   /// <summary>
   /// Replaces the character at index 10 of each 1EV1 article number of at least 16 characters with
   /// 'A', keeping the length. The device is renamed after each rewritten number in turn, so it
   /// ends up named after the last one. Shorter numbers are left alone and do not rename the
   /// device.
   /// </summary>
   private static void Migrate1EV1MlfbInArticles(IDevice device)
   {
      var motorContainer = device.GetContainers().FirstOrDefault(x => Legacy_ContainerTypeMotor == x.ContainerType);
      if (motorContainer == null)
      {
         return;
      }

      var articlesToMigrate = motorContainer.GetArticles().Where(a => a.Mlfb.StartsWith("1EV1")).ToList();
      if (!articlesToMigrate.Any())
      {
         return;
      }

      foreach (var article in articlesToMigrate)
      {
         if (article.Mlfb.Length >= 16)
         {
            var newMlfb = article.Mlfb.Substring(0, 10) + "A" + article.Mlfb.Substring(11);
            article.Mlfb = newMlfb;
            device.SetName(article.Mlfb);
         }
      }
   }

   private const string Legacy_ContainerTypeMotor = "Motor";

   /// <summary>
   /// Handles only 1EV1 article numbers of at least 17 characters, choosing a branch by the two
   /// characters at index 15 and 16.
   /// </summary>
   private static void Migrate1EV1ZOpt(IGraph graph)
   {
      var motors = graph.GetDevices().Where(d => d.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()));
      foreach (var motor in motors)
      {
         if (motor == null)
         {
            continue;
         }

         var motorContainer = motor.GetContainers().FirstOrDefault(x => x.ContainerType == Legacy_ContainerTypeMotor);
         if (motorContainer == null)
         {
            continue;
         }

         var articlesToMigrate = motorContainer.GetArticles().Where(a => a.Mlfb.StartsWith("1EV1")).ToList();
         if (!articlesToMigrate.Any())
         {
            continue;
         }

         foreach (var article in articlesToMigrate)
         {
            if (article.Mlfb.Length < 17)
            {
               continue;
            }

            // When these two characters are not AA, M01 is added as a Z option. If "-Z" is already
            // present (matched case-insensitively), " M01" is appended; otherwise "-Z M01" is
            // appended. For example, a number without -Z gains the suffix "-Z M01".
            if (article.Mlfb.Substring(15, 2) != "AA")
            {
               if (article.Mlfb.IndexOf("-Z", StringComparison.OrdinalIgnoreCase) >= 0)
               {
                  var newMlfb = article.Mlfb + " M01";
                  article.Mlfb = newMlfb;
               }
               else
               {
                  var newMlfb = article.Mlfb + "-Z M01";
                  article.Mlfb = newMlfb;
               }
            }
            else
            {
               //there are 2 options, standardMlfb and mlfbWithZOptions
               // standardMlfb =  1EV1     4    1    FB    0 0 [AA] A A A    
               // mlfbWithZOptions = 1EV1046-2NB10-Z M01 K26

               var motorRatingIndex = article.Mlfb.IndexOf("M01", StringComparison.OrdinalIgnoreCase);
               var zOptionsIndex = article.Mlfb.IndexOf("-Z", StringComparison.OrdinalIgnoreCase);

               // With AA, a number holding both -Z and M01 is cut just before -Z and trailing
               // spaces are trimmed, which drops every Z option after it.
               if (zOptionsIndex >= 0 && motorRatingIndex >= 0)
               {
                  var newMlfb = article.Mlfb.Substring(0, zOptionsIndex).TrimEnd();
                  article.Mlfb = newMlfb;
               }
            }

            // Runs for every article that reaches this point, including unchanged ones, so the
            // motor is named after the last such article.
            motor.SetName(article.Mlfb);
         }
      }
   }

   /// <summary>
   /// Axis groups with no stored sensing value get the persisted form of the enum's default value;
   /// groups that already have a value are not touched.
   /// </summary>
   private void CreateMissingSafetyProperties(IGraph graph)
   {
      foreach (var axisGroup in graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToList())
      {
         if (axisGroup == null)
         {
            continue;
         }

         var slavSetting = SerializationHelperCommons.RestoreInt(axisGroup, AxisGraphPropertyNames_SafetyActualValueSensing);
         if (slavSetting.HasValue)
         {
            continue;
         }

         var normalizedSlav = PortfolioPersistenceMapper.ToPersisted(default(SafetyActualValueSensing));
         SerializationHelperCommons.StoreInt(axisGroup, AxisGraphPropertyNames_SafetyActualValueSensing, normalizedSlav);
      }
   }

   /// <summary>
   /// Kept apart from DoMigration; this step's finalization is handed entirely to
   /// Combi24VMigrationHelper.
   /// </summary>
   public void DoFinalizeMigration(IGraph graph)
   {
      Combi24VMigrationHelper.Migrate(graph);
   }
}
/// <summary>
/// Maps a requested supply voltage and a phase count to a standard supply voltage, returned with
/// the voltage unit group. The phase count can be changed through the ref parameter.
/// </summary>
public static class SuplySystemVoltageValidator
   {
      private static readonly SZDouble Voltage400 = new SZDouble(400.0);
      private static readonly SZDouble Voltage230 = new SZDouble(230.0);
      private static readonly SZDouble Voltage500 = new SZDouble(500.0);
      private static readonly SZDouble Voltage380 = new SZDouble(380.0);

      public static NumericInputValue Validate(ref int mainPhases, double standardVoltageOfSupplySystemDomainValue)
      {
         // Starts at 400, which is also the result whenever no branch below applies, for example a
         // three-phase value above 690.
         var standardSupplyVoltage = Voltage400;
         if (mainPhases == 1)
         {
            if (standardVoltageOfSupplySystemDomainValue <= 230)
            {
               standardSupplyVoltage = Voltage230;
            }
            else
            {
               // Single phase above 230 is switched to three phases but keeps 400 without going
               // through the three-phase steps. For example, 1 phase at 240 returns 400 with
               // mainPhases set to 3.
               mainPhases = 3;
            }
         }
         else
         {
            // Any phase count other than 1 rounds up to the next standard step: for example, 410
            // gives 415, 380 gives 380 and 381 gives 400.
            if (standardVoltageOfSupplySystemDomainValue <= 230.0)
            {
               standardSupplyVoltage = Voltage230;
            }
            else if (standardVoltageOfSupplySystemDomainValue <= 380.0)
            {
               standardSupplyVoltage = Voltage380;
            }
            else if (standardVoltageOfSupplySystemDomainValue <= 400.0)
            {
               standardSupplyVoltage = Voltage400;
            }
            else if (standardVoltageOfSupplySystemDomainValue <= 415.0)
            {
               standardSupplyVoltage = new SZDouble(415.0);
            }
            else if (standardVoltageOfSupplySystemDomainValue <= 500.0)
            {
               standardSupplyVoltage = Voltage500;
            }
            else if (standardVoltageOfSupplySystemDomainValue <= 690.0)
            {
               standardSupplyVoltage = new SZDouble(690.0);
            }
         }

         return new NumericInputValue(standardSupplyVoltage, UnitGroupId.Voltage);
      }
   }
