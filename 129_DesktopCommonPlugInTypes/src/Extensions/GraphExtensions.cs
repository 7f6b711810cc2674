using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.PlugIn;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using static Shared.Base.GuidPool.Guids4Plugin;
using Commons = Shared.Common.DomainModel.Commons;
using Global = Cyravex.Plugin;

namespace Desktop.Common.PlugIn.Types.Extensions;

public static class GraphExtensions
{
   #region Groups

   /// <summary>
   /// Any group that is not extensible counts as regular, so sizer groups of every type are
   /// excluded, and null is not regular.
   /// </summary>
   public static bool IsRegularGroup(this Global.IReadOnlyGroup group)
      => group is not null and not Global.IReadOnlyExtensibleGroup;

   public static bool IsAxis(this Global.IReadOnlyGroup group)
      => group is Global.IReadOnlyExtensibleGroup { Type: ISizerGroup { TypeId: var typeId } } && typeId == AxisGroupTypeId;

   public static bool IsDcLink(this Global.IReadOnlyGroup group)
      => group is Global.IReadOnlyExtensibleGroup { Type: ISizerGroup { TypeId: var typeId } } && typeId == DcLinkGroupTypeId;
   
   public static bool IsDcLink24V(this Global.IReadOnlyDevice device)
   {
      // Unlike the null-tolerant device checks below, these throw on a null device.
      ArgumentNullException.ThrowIfNull(device);
      return device.DeviceType.DeviceTypeId == DcLink24VDeviceTypeId.ToString();
   }
   
   public static bool IsCe24V(this Global.IReadOnlyDevice device)
   {
      ArgumentNullException.ThrowIfNull(device);
      return device.DeviceType.DeviceTypeId == Ce24VDeviceTypeId.ToString();
   }
   
   public static bool IsLineModule(this Global.IReadOnlyDevice device) 
   {
      ArgumentNullException.ThrowIfNull(device);
      return device.DeviceType.DeviceTypeId == LineModuleDeviceTypeId.ToString();
   }
   
   public static bool IsCsmGroup(this Global.IReadOnlyGroup group)
      => group is Global.IReadOnlyExtensibleGroup { Type: ISizerGroup { TypeId: var typeId } } && typeId == CsmGroupTypeId;

   /// <summary>
   /// The null-conditional chain makes null devices or types compare unequal and return false
   /// instead of throwing.
   /// </summary>
   public static bool IsCsm(this Global.IReadOnlyDevice device) 
      => device?.DeviceType?.DeviceTypeId == CsmDeviceTypeId.ToString();

   public static bool IsControlElectronics(this Global.IReadOnlyGroup group)
      => group is Global.IReadOnlyExtensibleGroup { Type: ISizerGroup { TypeId: var typeId } } && typeId == ControlElectronicsGroupTypeId;

   /// <summary>
   /// Tests the same type id as IsCe24V, but returns false on null instead of throwing.
   /// </summary>
   public static bool IsControlElectronics24V(this Global.IReadOnlyDevice device) 
      => device?.DeviceType?.DeviceTypeId == Ce24VDeviceTypeId.ToString();
   
   public static bool IsControlUnit(this Global.IReadOnlyDevice device) 
      => device?.DeviceType?.DeviceTypeId == ControlUnitDeviceTypeId.ToString();
   
   public static bool IsPowerSupply24V(this Global.IReadOnlyDevice device) 
      => device?.DeviceType?.DeviceTypeId == PowerSupply24VDeviceTypeId.ToString();

   public static bool IsFrequencyConverter(this Global.IReadOnlyDevice device) 
      => device?.DeviceType?.DeviceTypeId == FrequencyConverterDeviceTypeId.ToString();

   public static bool IsConverter(this Global.IReadOnlyDevice device)
   {
      // Each check below already handles null devices, but IsLineModule throws on null, so this
      // guard is what keeps the call from throwing.
      if (device == null) return false;
      return device.IsFrequencyConverter() || device.IsLineModule() || device.IsMotorModule();
   }

   public static bool IsMotorModule(this Global.IReadOnlyDevice device)
      => device?.DeviceType?.DeviceTypeId == MotorModuleDeviceTypeId.ToString();
   
   /// <summary>
   /// Checks whether the group is a <see cref="ISizerGroup"/> of the type <see cref="Guids4Plugin.LoadContainerGroupTypeId"/>.
   /// </summary>
   /// <param name="group">The group to check.</param>
   /// <returns>True if the group is a loadcontainer; false otherwise.</returns>
   public static bool IsLoadContainer(this Global.IReadOnlyGroup group)
      => group is Global.IReadOnlyExtensibleGroup { Type: ISizerGroup { TypeId: var typeId } } && typeId == LoadContainerGroupTypeId;

   /// <summary>
   /// Checks whether the group is a <see cref="ISizerGroup"/> of the type <see cref="Guids4Plugin.DcLinkGroupTypeId"/> and
   /// its parent is of the type <see cref="Guids4Plugin.MultiAxisGroupTypeId"/> and <see cref="MultiAxisGroupKind.MultiAxis"/>.
   /// </summary>
   /// <param name="group">The group to check.</param>
   /// <returns>True if the group is of the specified type and nested as described; False otherwise.</returns>
   public static bool IsMultiAxisDcLink(this Global.IReadOnlyGroup group)
   {
      if (group is null)
         return false;
      // GetParent may return null here; IsMultiGroupWithKind accepts null and returns false, so a
      // DC link without a parent is not a multi-axis DC link.
      return group.IsDcLink() && group.GetParent().IsMultiGroupWithKind(MultiAxisGroupKind.MultiAxis);
   }

   /// <summary>
   /// Checks whether the group is a <see cref="ISizerGroup"/> of the type <see cref="Guids4Plugin.DcLinkGroupTypeId"/> and
   /// its parent is of the type <see cref="Guids4Plugin.MultiAxisGroupTypeId"/> and <see cref="MultiAxisGroupKind.CoupledSingleAxis"/>.
   /// </summary>
   /// <param name="group">The group to check.</param>
   /// <returns>True if the group is of the specified type and nested as described; False otherwise.</returns>
   public static bool IsCoupledSingleAxisDcLink(this Global.IReadOnlyGroup group)
   {
      if (group is null)
         return false;
      // The same parent check as IsMultiAxisDcLink, but for the Coupled kind; a DC link matches at
      // most one of the two because the kind is a single stored value.
      return group.IsDcLink() && group.GetParent().IsMultiGroupWithKind(MultiAxisGroupKind.CoupledSingleAxis);
   }
   
   public static bool IsInRegularGroup(this Global.IReadOnlyGroup group)
   {
      if (group is null)
         return false;
      // A group without a parent passes null to IsRegularGroup, which returns false.
      return group.GetParent().IsRegularGroup();
   }

   /// <summary>
   /// Determines wether the specified group is a single axis group.
   /// </summary>
   /// <param name="group">The group.</param>
   /// <returns>True if is a single axis drive; false otherwise.</returns>
   public static bool IsSingleAxis(this Global.IReadOnlyGroup group)
   {
      // A non-axis group returns false before GetDriveType is read, so the drive type is only read
      // on axis groups.
      if (group is null || !group.IsAxis())
         return false;

      return group.GetDriveType() == Commons.Enums.AxisDriveType.SingleAxis;
   }
   
   /// <summary>
   /// Determines wether the specified group is a single axis group and has a controlUnit for CombiAdapter.
   /// </summary>
   /// <param name="group">The group.</param>
   /// <returns>True if is a single axis drive and has controlUnit; false otherwise.</returns>
   public static bool IsSingleAxisWithCUA(this Global.IReadOnlyGroup group)
   {
      if (group is null || !group.IsAxis())
         return false;

      // Only single-drive axes can report a CUA adapter; every other drive type returns false even
      // if its converter carries the flag.
      if (group.GetDriveType() == Commons.Enums.AxisDriveType.SingleAxis)
      {
         //FC
         var device = group.GetDevices().FirstOrDefault(d => d.DeviceType.DeviceTypeId == FrequencyConverterDeviceTypeId.ToString());
         if (device is null)
            return false;

         // The flag is stored as a string property and compared with the text of true, so the
         // match depends on the exact casing written by the serializer.
         return device.GetContainers()
            .Any(x => x.GetProperty("HasConfiguredCuaAdapter") == true.ToString());
      }

      return false;
   }
   
   public static bool IsCoupledSingleAxis(this Global.IReadOnlyGroup group)
   {
      if (group is null || !group.IsAxis())
         return false;

      return group.GetDriveType() == Commons.Enums.AxisDriveType.CoupledSingleAxis;
   }

   /// <summary>
   /// Determines wether the specified group is a multi axis group.
   /// </summary>
   /// <param name="group">The group.</param>
   /// <returns>True if is a multi axis drive; false otherwise.</returns>
   public static bool IsMultiAxis(this Global.IReadOnlyGroup group)
   {
      if (group is null || !group.IsAxis())
         return false;

      return group.GetDriveType() == Commons.Enums.AxisDriveType.MultiAxis;
   }

   /// <summary>
   /// Determines wether the specified group is a multi group. Either <see cref="Guids4Plugin.MultiAxisGroupTypeId"/> and <see cref="MultiAxisGroupKind.MultiAxis"/>,
   /// or <see cref="Guids4Plugin.MultiAxisGroupTypeId"/> and <see cref="MultiAxisGroupKind.CoupledSingleAxis"/>.
   /// </summary>
   /// <param name="group">The group.</param>
   /// <returns>True if is a multi group; false otherwise.</returns>
   public static bool IsMultiGroup(this Global.IReadOnlyPropertyContainer group)
   {
      if (group is null)
         return false;

      return group.IsMultiGroupWithKind(MultiAxisGroupKind.MultiAxis)
             || group.IsMultiGroupWithKind(MultiAxisGroupKind.CoupledSingleAxis);
   }

   public static bool IsMultiGroupWithKind(this Global.IReadOnlyPropertyContainer group, MultiAxisGroupKind kind)
   {
      // Reads the GroupTypeId property and the MultiAxisGroupKind property instead of the
      // extensible group type, so it works on any property container, including a null parent
      // passed in by the DcLink checks.
      if (group is not null
          && group.GetProperty("GroupTypeId") == Guids4Plugin.MultiAxisGroupTypeId.ToString()
          && SerializationHelperCommons.RestoreEnum<MultiAxisGroupKind>(group, "MultiAxisGroupKind") == kind)
         return true;
      return false;
   }

   /// <summary>
   /// Determines whether the parent of <paramref name="accessor"/> has exactly one child of the <paramref name="typeId"/>.
   /// </summary>
   /// <param name="accessor">The child, e.g. the accessor to a CU.</param>
   /// <param name="typeId">The typeId of the child, e.g. the typeID of an CU.</param>
   /// <returns>True if the group has exactly one child with the typeId.</returns>
   public static bool IsTheOnlyChildWithType(this Global.IReadOnlyAccessor accessor, string typeId)
   {
      if (accessor is null || string.IsNullOrEmpty(typeId))
         return false;

      // A device counts siblings by device type id in its own group; a group counts siblings by
      // the GroupTypeId property in its parent. A missing group or parent yields null, which never
      // equals 1, so the result is false.
      int? count = accessor switch
      {
         Global.IReadOnlyDevice device => device.GetGroup()?.GetDevices().Count(d => d.DeviceType.DeviceTypeId == typeId),
         Global.IReadOnlyGroup group => group.GetParent()?.GetGroups().Count(g => g.GetProperty("GroupTypeId") == typeId),
         _ => throw new NotSupportedException("Accessor type: " + accessor.GetType().Name + " is not supported")
      };

      return count == 1;
   }

   /// <summary>
   /// Checks whether the group or any group underneath has a leading or standard-axis group as child.
   /// </summary>
   /// <param name="group">The starting group.</param>
   /// <returns>True if there is a direct or inderect child group based on an <see cref="ISizerGroup"/> of the type <see cref="Guids4Plugin.AxisGroupTypeId"/>.</returns>
   public static bool HasAxis(this Global.IReadOnlyGroup group)
   {
      if (group is null)
      {
         return false;
      }

      var childGroups = group.GetGroups().OfType<Global.IReadOnlyExtensibleGroup>();

      // groups are axis groups or multi axes
      if (childGroups.Any(x => x.GetProperty("GroupTypeId") == Guids4Plugin.AxisGroupTypeId.ToString()))
      {
         return true;
      }

      // check for Main-Sub or gantry with an axis below.
      return childGroups
         .Where(x => x.GetProperty("GroupTypeId") is var typeId && (typeId == Guids4Plugin.GantryGroupTypeId.ToString() || typeId == Guids4Plugin.MainSubGroupTypeId.ToString()))
         .Any(c => c.GetGroups().OfType<Global.IReadOnlyExtensibleGroup>().Any(x => x.GetProperty("GroupTypeId") ==  Guids4Plugin.AxisGroupTypeId.ToString()));
   }

   /// <summary>
   /// Checks whether the group has a linemodule as child.
   /// </summary>
   /// <param name="group">The starting group.</param>
   /// <returns>True if there is a direct child device based on an <see cref="ISizerGroup"/> of the type <see cref="Guids4Plugin.LineModuleDeviceTypeId"/>.</returns>
   public static bool HasLineModule(this Global.IReadOnlyGroup group) 
      => (group?.GetDevices() ?? []).Any(x => x.DeviceType.DeviceTypeId == LineModuleDeviceTypeId.ToString());

   /// <summary>
   /// Checks whether the group has a linemodule as child and the typeOfConstuction of linemodule is combi type.
   /// </summary>
   /// <param name="group">The starting group.</param>
   /// <returns>True if there is a direct child device based on an <see cref="ISizerGroup"/> of the type <see cref="Guids4Plugin.LineModuleDeviceTypeId"/>
   /// and the typeOfConstuction of linemodule is combi type. </returns>
   public static bool HasCombiLineModule(this Global.IReadOnlyGroup group)
      => (group?.GetDevices() ?? []).Any(x => x.DeviceType.DeviceTypeId == LineModuleDeviceTypeId.ToString() && SerializationHelperCommons.RestoreEnum<Commons.Enums.TypeOfConstruction>(x, "TypeOfConstruction") == Commons.Enums.TypeOfConstruction.Combi);

   /// <summary>
   /// Checks whether the group is a <see cref="ISizerGroup"/> of the type <see cref="Guids4Plugin.GantryGroupTypeId"/>.
   /// </summary>
   /// <param name="group">The group to check.</param>
   /// <returns>True if the group is a gantry group; false otherwise.</returns>
   public static bool IsGantryGroup(this Global.IReadOnlyGroup group)
   {
      if (group is null)
      {
         return false;
      }

      // Compares the GroupTypeId property rather than the sizer group type used by IsAxis, so a
      // group with only the property set still matches.
      return group.GetProperty("GroupTypeId") == Guids4Plugin.GantryGroupTypeId.ToString();
   }

   /// <summary>
   /// Checks whether the group is an axis under a gantry group.
   /// This is the case if the group is a <see cref="ISizerGroup"/> of the type <see cref="Guids4Plugin.AxisGroupTypeId"/>
   /// and its parent is a <see cref="Guids4Plugin.GantryGroupTypeId"/>.
   /// </summary>
   /// <param name="group">The axis to check.</param>
   /// <returns>True if the group is a gantry axis; false otherwise.</returns>
   public static bool IsGantryAxis(this Global.IReadOnlyGroup group)
   {
      if (group is null)
         return false;
      // A null parent makes IsGantryGroup return false.
      return group.IsAxis() && group.GetParent().IsGantryGroup();
   }
   
   /// <summary>
   /// Returns the leading axis.
   /// </summary>
   /// <param name="group">The group to start looking.</param>
   /// <returns>Leading axis.</returns>
   public static Global.IReadOnlyGroup GetLeadingAxis(this Global.IReadOnlyGroup group)
   {
      if (group is null)
         return null!;
      
      // Returns null when no child is flagged leading; the null-forgiving result hides this from
      // callers, who must still check for it.
      return group.GetGroups().FirstOrDefault(g => g.IsLeadingAxis());
   }

   /// <summary>
   /// Returns a tuple with the leading and standard axis in a gantry group.
   /// </summary>
   /// <param name="group">The group to start looking.</param>
   /// <returns>Tuple with Item1: leading axis Item2: standart axis.</returns>
   public static (Global.IReadOnlyGroup? Leading, Global.IReadOnlyGroup? Standard) GetGantryAxes(this Global.IReadOnlyGroup group)
   {
      // Only gantry groups are searched; any other group returns two nulls, which
      // GetConvertersUnderGantry turns into an empty sequence.
      if (group is null || !group.IsGantryGroup())
         return (null, null);
      
      var axes = group.GetGroups().Where(g => g.IsAxis());
      var leading = axes.FirstOrDefault(g => g.IsLeadingAxis());
      // The standard axis is the first axis not flagged leading; with two unflagged axes the
      // leading slot stays null and the standard slot holds the first of them.
      var standard = axes.FirstOrDefault(g => !g.IsLeadingAxis());
      return (leading, standard);
   }
   
   /// <summary>
   /// Determines whether this axis is marked as the leading axis.
   /// </summary>
   /// <param name="axis">The group to check.</param>
   /// <returns>True if the group is marked as leading axis; false otherwise.</returns>
   public static bool IsLeadingAxis(this Global.IReadOnlyGroup axis) 
      => axis.RestoreBool("IsLeadingAxis") == true;
   
   /// <summary>
   /// Gets the converters (FC,MM) which are underneath a gantry group.
   /// </summary>
   /// <param name="group">The gantry group.</param>
   /// <returns>The converters underneath the gantry group.</returns>
   public static IEnumerable<Global.IReadOnlyDevice> GetConvertersUnderGantry(this Global.IReadOnlyGroup group)
   {
      var (leading, standard) = group.GetGantryAxes();

      if (leading is null && standard is null)
         return Enumerable.Empty<Global.IReadOnlyDevice>();

      // Only both-null returns early; if just one axis exists, the null one still goes through
      // GetConverterUnderAxis, which returns empty for null, so the result holds the converter of
      // the axis present.
      return leading.GetConverterUnderAxis().Concat(standard.GetConverterUnderAxis());
   }

   /// <summary>
   /// Gets the converters (FC,MM) which are underneath a mainSub group.
   /// </summary>
   /// <param name="group">The group.</param>
   /// <returns>List of the converters underneath the main-sub group.</returns>
   public static IEnumerable<Global.IReadOnlyDevice> GetConvertersUnderMainSub(this Global.IReadOnlyGroup group)
   {
      var (main, sub) = group.GetMainSubAxes();

      if (main is null && sub is null)
         return Enumerable.Empty<Global.IReadOnlyDevice>();

      // As with gantry, a missing main or sub axis contributes nothing because
      // GetConverterUnderAxis treats null as empty.
      return main.GetConverterUnderAxis().Concat(sub.GetConverterUnderAxis());
   }

   private static IEnumerable<Global.IReadOnlyDevice> GetConverterUnderAxis(this Global.IReadOnlyGroup group)
   {
      if (group is null || !group.IsAxis())
         return Enumerable.Empty<Global.IReadOnlyDevice>();
      // Prefers a frequency converter and falls back to a motor module, so an axis yields at most
      // one device; the array-plus-Where turns a missing converter into an empty sequence instead
      // of a null element.
      return new Global.IReadOnlyDevice?[] { group.GetDevices().FirstOrDefault(d => d.IsFrequencyConverter()) ?? group.GetDevices().FirstOrDefault(d => d.IsMotorModule()), }.Where(device => device is not null)!;
   }

   /// <summary>
   /// Checks whether the group is a <see cref="ISizerGroup"/> of the type <see cref="Guids4Plugin.MainSubGroupTypeId"/>.
   /// </summary>
   /// <param name="group">The group to check.</param>
   /// <returns>True if the group is a main sub group; false otherwise.</returns>
   public static bool IsMainSubGroup(this Global.IReadOnlyGroup group)
   {
      if (group is null)
         return false;

      return group.GetProperty("GroupTypeId") == Guids4Plugin.MainSubGroupTypeId.ToString();
   }

   /// <summary>
   /// Checks whether the group is an axis under a main-sub group.
   /// This is the case if the group is a <see cref="ISizerGroup"/> of the type <see cref="Guids4Plugin.AxisGroupTypeId"/>
   /// and its parent is a <see cref="Guids4Plugin.MainSubGroupTypeId"/>.
   /// </summary>
   /// <param name="group">The axis to check.</param>
   /// <returns>True if the group is a axis under a main-sub; false otherwise.</returns>
   public static bool IsMainSubAxis(this Global.IReadOnlyGroup group)
   {
      if (group is null)
         return false;
      return group.IsAxis() && group.GetParent().IsMainSubGroup();
   }

   /// <summary>
   /// Determines whether this axis is the main of a main-sub parent group.
   /// </summary>
   /// <param name="group">The axis to check.</param>
   /// <returns>True if the group is a main axis under a group of kind main-sub group; false otherwise.</returns>
   public static bool IsMainAxis(this Global.IReadOnlyGroup group) 
      => group.RestoreBool("IsMainAxis") == true;
   
   /// <summary>
   /// Returns the main axis if group is a <see cref="MainSubGroupTypeId"/>.
   /// </summary>
   /// <param name="group">Group which containes the main axis.</param>
   /// <returns>The main axis.</returns>
   public static Global.IReadOnlyGroup GetMainAxis(this Global.IReadOnlyGroup group)
   {
      if (group is null)
         return null!;
      
      // Returns null when no child is flagged main, despite the non-nullable return type.
      return group.GetGroups().FirstOrDefault(g => g.IsMainAxis());
   }

   /// <summary>
   /// Returns a tuple with the main and sub axis in a main-sub group.
   /// </summary>
   /// <param name="group">The group to start looking.</param>
   /// <returns>Tuple with Item1: main axis Item2: sub axis.</returns>
   public static (Global.IReadOnlyGroup? Main, Global.IReadOnlyGroup? Sub) GetMainSubAxes(this Global.IReadOnlyGroup group)
   {
      if (group is null || !group.IsMainSubGroup())
         return (null, null);
      
      var axes = group.GetGroups().Where(g => g.IsAxis());
      var main = axes.FirstOrDefault(g => g.IsMainAxis());
      // The sub axis is the first axis not flagged main, so with no main flag set the main slot
      // stays null while the sub slot holds the first axis.
      var sub = axes.FirstOrDefault(g => !g.IsMainAxis());
      return (main, sub);
   }

   public static bool Has24VNetworkInterface(this Global.IReadOnlyArticle article)
   {
      if (article is null)
         return false;

      // Matches on reference identity with the 24 V definition's interface type, so a value-equal
      // but separate instance does not count.
      return article.GetNetworkInterfaces().Any(ni => ReferenceEquals(ni.NetworkInterfaceType, NetworkInterfaceDefinitions.Dc24Volt.NetworkInterfaceType));
   }
   #endregion
   
   /// <summary>
   /// Determines whether the group is a gantry or main-sub group.
   /// </summary>
   /// <param name="group">The group to be checked.</param>
   /// <returns>True if it is a gantry or main-sub group.</returns>
   public static bool IsLoadDistributionGroup(this Global.IReadOnlyGroup group)
   {
      if (group is null)
         return false;

      // A group is a load-distribution group only when its GroupTypeId is gantry or main-sub; null
      // returns false.
      return group.IsGantryGroup()
             || group.IsMainSubGroup();
   }
   
   public static bool HasTypeId(this Global.ExtensibleGroupType extensibleGroupType, string typeId)
   {
      if (extensibleGroupType is null)
         return false;
      // Unlike the other type checks in this class, these comparisons ignore case, so ids
      // differing only in casing match.
      return string.Equals(extensibleGroupType.GroupTypeId, typeId, StringComparison.OrdinalIgnoreCase);
   }

   public static bool HasTypeId(this Global.DeviceType deviceType, string typeId)
   {
      if (deviceType == null)
         return false;
      return string.Equals(deviceType.DeviceTypeId, typeId, StringComparison.OrdinalIgnoreCase);
   }
}
