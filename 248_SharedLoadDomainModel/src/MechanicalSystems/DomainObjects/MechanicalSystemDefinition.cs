/*
 * Describes a mechanical system: its name, model type, device type Guid, a set of string ids, and
 * its parameter and gear definitions. Instances come from the internal constructor or from the
 * ISerializable constructor. The ISerializable constructor reads back exactly the entries
 * GetObjectData writes, each stored under the nameof of its property with the same declared type.
 * Clone builds a new instance whose two lists hold element-wise clones. Equals and GetHashCode
 * cover the same thirteen values, so equal definitions hash alike provided the list helpers agree
 * with each other.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects
{
    #nullable enable
    
    [Serializable]
    public class MechanicalSystemDefinition : ISerializable,
                                              ICloneable<MechanicalSystemDefinition>,
                                              IEquatable<MechanicalSystemDefinition>
    {
        public string Name { get; }

        public ModelType ModelType { get; }

        #region String Ids

        public Guid DeviceTypeId { get; }

        public string ObjectsEditorGroupName { get; }

        public string SystemNameId { get; }

        public string MechanicalSystemNameId { get; }

        public string MotionProfileNameId { get; }

        public string HeaderTextId { get; }

        public string IconId { get; }

        public string DriveOverviewIconId { get; }

        public string ImageId { get; }

        #endregion

        /// <summary>
        /// Holds whatever list the constructor received, without copying it. Changes made through
        /// the caller's reference are therefore visible here and affect Equals and GetHashCode.
        /// </summary>
        public IList<ParameterDefinition> Parameters { get; }

        public IList<GearDefinition> Gears { get; }

        /// <summary>
        /// Stores every argument as given. Unlike GearDefinition, the two lists are not copied, so
        /// the caller and this instance share them.
        /// </summary>
        internal MechanicalSystemDefinition(
                string name,
                ModelType modelType,
                Guid deviceTypeId,
                string objectsEditorGroupName,
                string systemNameId,
                string mechanicalSystemNameId,
                string motionProfileNameId,
                string headerTextId,
                string iconId,
                string driveOverviewIconId,
                string imageId,
                IList<ParameterDefinition> parameters,
                IList<GearDefinition> gears)
        {
            Name = name;
            ModelType = modelType;
            DeviceTypeId = deviceTypeId;
            ObjectsEditorGroupName = objectsEditorGroupName;
            SystemNameId = systemNameId;
            MechanicalSystemNameId = mechanicalSystemNameId;
            MotionProfileNameId = motionProfileNameId;
            HeaderTextId = headerTextId;
            IconId = iconId;
            DriveOverviewIconId = driveOverviewIconId;
            ImageId = imageId;
            Parameters = parameters;
            Gears = gears;
        }

        /// <summary>
        /// Every key must match one written by GetObjectData, because SerializationInfo.GetValue
        /// throws SerializationException for a missing name. Renaming a property changes its nameof
        /// key, so data serialized under the old name can no longer be read.
        /// </summary>
        public MechanicalSystemDefinition(SerializationInfo info, StreamingContext context)
        {
            Name = (string)info.GetValue(nameof(Name), typeof(string));
            ModelType = (ModelType)info.GetValue(nameof(ModelType), typeof(ModelType));
            DeviceTypeId = (Guid)info.GetValue(nameof(DeviceTypeId), typeof(Guid));
            ObjectsEditorGroupName = (string)info.GetValue(nameof(ObjectsEditorGroupName), typeof(string));
            SystemNameId = (string)info.GetValue(nameof(SystemNameId), typeof(string));
            MechanicalSystemNameId = (string)info.GetValue(nameof(MechanicalSystemNameId), typeof(string));
            MotionProfileNameId = (string)info.GetValue(nameof(MotionProfileNameId), typeof(string));
            HeaderTextId = (string)info.GetValue(nameof(HeaderTextId), typeof(string));
            IconId = (string)info.GetValue(nameof(IconId), typeof(string));
            DriveOverviewIconId = (string)info.GetValue(nameof(DriveOverviewIconId), typeof(string));
            ImageId = (string)info.GetValue(nameof(ImageId), typeof(string));
            // Casts to the same IList type that GetObjectData declared when it wrote the list.
            Parameters = (IList<ParameterDefinition>)info.GetValue(nameof(Parameters), typeof(IList<ParameterDefinition>));
            Gears = (IList<GearDefinition>)info.GetValue(nameof(Gears), typeof(IList<GearDefinition>));
        }

        /// <summary>
        /// Strings and the Guid are immutable, so they are passed as they are. Each list is rebuilt
        /// from clones of its elements. A null list stays null through the ?. chain instead of
        /// throwing.
        /// </summary>
        public MechanicalSystemDefinition Clone() =>
            new(Name,
                ModelType,
                DeviceTypeId,
                ObjectsEditorGroupName,
                SystemNameId,
                MechanicalSystemNameId,
                MotionProfileNameId,
                HeaderTextId,
                IconId,
                DriveOverviewIconId,
                ImageId,
                Parameters?.CloneEnumerable()?.ToList(),
                Gears?.CloneEnumerable()?.ToList());

        public override bool Equals(object? obj) => Equals(obj as MechanicalSystemDefinition);

        public bool Equals(MechanicalSystemDefinition? other)
        {
            // Name and ModelType are tested first, so a mismatch in either returns false before
            // the other eleven values are compared.
            if (other != null && string.Equals(Name, other.Name) && ModelType.Equals(other.ModelType))
            {
                return DeviceTypeId.Equals(other.DeviceTypeId) &&
                       string.Equals(ObjectsEditorGroupName, other.ObjectsEditorGroupName) &&
                       string.Equals(SystemNameId, other.SystemNameId) &&
                       string.Equals(MechanicalSystemNameId, other.MechanicalSystemNameId) &&
                       string.Equals(MotionProfileNameId, other.MotionProfileNameId) &&
                       string.Equals(HeaderTextId, other.HeaderTextId) && string.Equals(IconId, other.IconId) &&
                       string.Equals(DriveOverviewIconId, other.DriveOverviewIconId) &&
                       string.Equals(ImageId, other.ImageId) &&
                       Parameters.SequenceEqualSafe(other.Parameters) && Gears.SequenceEqualSafe(other.Gears);
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Adds the same thirteen values that Equals compares, which keeps equal instances on
            // equal hash codes. HashCode is seeded per process, so these values must not be stored
            // or compared across runs.
            var hashCode = new HashCode();

            hashCode.Add(Name);
            hashCode.Add(ModelType);
            hashCode.Add(DeviceTypeId);
            hashCode.Add(ObjectsEditorGroupName);
            hashCode.Add(SystemNameId);
            hashCode.Add(MechanicalSystemNameId);
            hashCode.Add(MotionProfileNameId);
            hashCode.Add(HeaderTextId);
            hashCode.Add(IconId);
            hashCode.Add(DriveOverviewIconId);
            hashCode.Add(ImageId);
            hashCode.Add(Parameters.GetEnumerableHashCode());
            hashCode.Add(Gears.GetEnumerableHashCode());

            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Writes all thirteen values, each under its property name. Order does not matter because
        /// the serialization constructor reads entries by name.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Fails early with ArgumentNullException instead of a NullReferenceException on the
            // first AddValue.
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            info.AddValue(nameof(Name), Name, typeof(string));
            info.AddValue(nameof(ModelType), ModelType, typeof(ModelType));
            info.AddValue(nameof(DeviceTypeId), DeviceTypeId, typeof(Guid));
            info.AddValue(nameof(ObjectsEditorGroupName), ObjectsEditorGroupName, typeof(string));
            info.AddValue(nameof(SystemNameId), SystemNameId, typeof(string));
            info.AddValue(nameof(MechanicalSystemNameId), MechanicalSystemNameId, typeof(string));
            info.AddValue(nameof(MotionProfileNameId), MotionProfileNameId, typeof(string));
            info.AddValue(nameof(HeaderTextId), HeaderTextId, typeof(string));
            info.AddValue(nameof(IconId), IconId, typeof(string));
            info.AddValue(nameof(DriveOverviewIconId), DriveOverviewIconId, typeof(string));
            info.AddValue(nameof(ImageId), ImageId, typeof(string));
            // The list is written with the declared type IList<ParameterDefinition>, and the
            // serialization constructor reads it back under that type.
            info.AddValue(nameof(Parameters), Parameters, typeof(IList<ParameterDefinition>));
            info.AddValue(nameof(Gears), Gears, typeof(IList<GearDefinition>));
        }
    }
}
