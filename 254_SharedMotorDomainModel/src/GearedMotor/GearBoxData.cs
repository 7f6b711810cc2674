using System;

namespace Shared.Motor.DomainModel.GearedMotor
{
    using Common.DomainModel.Commons;
    using Newtonsoft.Json;
    using Siemens.Sizer.Significance;
    using Siemens.Sizer.Significance.Compare;
    using Shared.Motor.DomainModel.Enums;
    using System.Runtime.Serialization;

    /// <summary>
    /// Class for the output of the method GearboxSelection.GetDataSelection after conversion
    /// </summary>
    public class GearBoxData : EqualityComparerBase<GearBoxData>, ISerializable
    {
        /// <summary>
        /// Newtonsoft.Json calls this constructor and matches each parameter to a property by name.
        /// Renaming a parameter therefore stops that property from being filled when the record is
        /// read back from JSON.
        /// </summary>
        [JsonConstructor]
        public GearBoxData(
            string id,
            string gearboxOrderNumber,
            GearboxType typeId,
            string type,
            string shortType,
            double ratio,
            double outputTorque,
            double? serviceFactor,
            double outputSpeed,
            double maxOutputSpeed,
            SZDouble ratedOutputTorque,
            SZDouble emergencyOutputTorque,
            double? stallTorque,
            double? maxOutputTorque,
            double maxDynamicOutputTorque,
            SZDouble? sizeIndex,
            SZDouble maxInputSpeed,
            long stages,
            double? shaftLength,
            double? shaftDiameter,
            GearboxOutputType? outputType,
            SZDouble? maxThermalInputSpeedTimeConstant,
            double outputTorqueAdjusted,
            double outputSpeedAdjusted,
            double? serviceFactorAdjusted,
            SZDouble? maxAltitude,
            SZDouble? maxAmbientTemperature)
        {
            this.Id = id;
            this.GearboxOrderNumber = gearboxOrderNumber;
            this.TypeId = typeId;
            this.Type = type;
            this.ShortType = shortType;
            this.Ratio = ratio;
            this.OutputTorque = outputTorque;
            this.ServiceFactor = serviceFactor;
            this.OutputSpeed = outputSpeed;
            this.MaxOutputSpeed = maxOutputSpeed;
            this.RatedOutputTorque = ratedOutputTorque;
            this.EmergencyOutputTorque = emergencyOutputTorque;
            this.StallOutputTorque = stallTorque;
            this.MaxOutputTorque = maxOutputTorque;
            this.MaxDynamicOutputTorque = maxDynamicOutputTorque;
            this.SizeIndex = sizeIndex;
            this.MaxInputSpeed = maxInputSpeed;
            this.Stages = stages;
            this.ShaftLength = shaftLength;
            this.ShaftDiameter = shaftDiameter;
            this.OutputType = outputType;
            this.MaxThermalInputSpeedTimeConstant = maxThermalInputSpeedTimeConstant;
            this.OutputTorqueAdjusted = outputTorqueAdjusted;
            this.OutputSpeedAdjusted = outputSpeedAdjusted;
            this.ServiceFactorAdjusted = serviceFactorAdjusted;
            this.MaxAltitude = maxAltitude;
            this.MaxAmbientTemperature = maxAmbientTemperature;
        }

        /// <summary>
        /// this constructor must be given explicitly as the automatic generated serialization constructor can’t handle the enum GearboxType
        /// </summary>
        public GearBoxData(SerializationInfo info, StreamingContext context)
        {
            // This walks the entries that are actually present instead of reading each name
            // directly. An entry that was never written leaves its property at the default value,
            // and an unknown name is ignored.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();

            while (enumerator.MoveNext())
            {
                SerializationEntry value = enumerator.Current;

                switch (value.Name)
                {
                    case nameof(this.Id):
                        // The second argument names the declared type, because every string
                        // property is still null while this constructor runs.
                        this.Id = (string)info.GetValue(nameof(this.Id), typeof(string));
                        break;
                    case nameof(this.GearboxOrderNumber):
                        this.GearboxOrderNumber = (string)info.GetValue(nameof(this.GearboxOrderNumber), typeof(string));
                        break;
                    case nameof(this.TypeId):
                        // The case label matches the name TypeId, and the value is read from the
                        // same entry.
                        this.TypeId = (GearboxType)info.GetValue(nameof(this.TypeId), this.TypeId.GetType());
                        break;
                    case nameof(this.Type):
                        this.Type = (string)info.GetValue(nameof(this.Type), typeof(string));
                        break;
                    case nameof(this.ShortType):
                        this.ShortType = (string)info.GetValue(nameof(this.ShortType), typeof(string));
                        break;
                    case nameof(this.Ratio):
                        this.Ratio = (double)info.GetValue(nameof(this.Ratio), this.Ratio.GetType());
                        break;
                    case nameof(this.OutputTorque):
                        this.OutputTorque = (double)info.GetValue(nameof(this.OutputTorque), this.OutputTorque.GetType());
                        break;
                    case nameof(this.ServiceFactor):
                        // The declared nullable type is given, because calling GetType() on a
                        // nullable that holds no value throws. This applies to every nullable
                        // field here.
                        this.ServiceFactor = (double?)info.GetValue(nameof(this.ServiceFactor), typeof(double?));
                        break;
                    case nameof(this.OutputSpeed):
                        this.OutputSpeed = (double)info.GetValue(nameof(this.OutputSpeed), this.OutputSpeed.GetType());
                        break;
                    case nameof(this.MaxOutputSpeed):
                        this.MaxOutputSpeed = (double)info.GetValue(nameof(this.MaxOutputSpeed), this.MaxOutputSpeed.GetType());
                        break;
                    case nameof(this.RatedOutputTorque):
                        this.RatedOutputTorque = (SZDouble)info.GetValue(nameof(this.RatedOutputTorque), this.RatedOutputTorque.GetType());
                        break;
                    case nameof(this.EmergencyOutputTorque):
                        this.EmergencyOutputTorque = (SZDouble)info.GetValue(nameof(this.EmergencyOutputTorque), this.EmergencyOutputTorque.GetType());
                        break;
                    case nameof(this.StallOutputTorque):
                        this.StallOutputTorque = (double?)info.GetValue(nameof(this.StallOutputTorque), typeof(double?));
                        break;
                    case nameof(this.MaxOutputTorque):
                        this.MaxOutputTorque = (double?)info.GetValue(nameof(this.MaxOutputTorque), typeof(double?));
                        break;
                    case nameof(this.MaxDynamicOutputTorque):
                        this.MaxDynamicOutputTorque = (double)info.GetValue(nameof(this.MaxDynamicOutputTorque), this.MaxDynamicOutputTorque.GetType());
                        break;
                    case nameof(this.SizeIndex):
                        this.SizeIndex = (SZDouble?)info.GetValue(nameof(this.SizeIndex), typeof(SZDouble?));
                        break;
                    case nameof(this.MaxInputSpeed):
                        this.MaxInputSpeed = (SZDouble)info.GetValue(nameof(this.MaxInputSpeed), this.MaxInputSpeed.GetType());
                        break;
                    case nameof(this.Stages):
                        this.Stages = (long)info.GetValue(nameof(this.Stages), this.Stages.GetType());
                        break;
                    case nameof(this.ShaftLength):
                        this.ShaftLength = (double?)info.GetValue(nameof(this.ShaftLength), typeof(double?));
                        break;
                    case nameof(this.ShaftDiameter):
                        this.ShaftDiameter = (double?)info.GetValue(nameof(this.ShaftDiameter), typeof(double?));
                        break;
                    case nameof(this.OutputType):
                        this.OutputType = (GearboxOutputType?)info.GetValue(nameof(this.OutputType), typeof(GearboxOutputType?));
                        break;
                    case nameof(this.MaxThermalInputSpeedTimeConstant):
                        this.MaxThermalInputSpeedTimeConstant = (SZDouble?)info.GetValue(nameof(this.MaxThermalInputSpeedTimeConstant), typeof(SZDouble?));
                        break;
                    case nameof(this.OutputTorqueAdjusted):
                        this.OutputTorqueAdjusted = (double)info.GetValue(nameof(this.OutputTorqueAdjusted), this.OutputTorqueAdjusted.GetType());
                        break;
                    case nameof(this.OutputSpeedAdjusted):
                        this.OutputSpeedAdjusted = (double)info.GetValue(nameof(this.OutputSpeedAdjusted), this.OutputSpeedAdjusted.GetType());
                        break;
                    case nameof(this.ServiceFactorAdjusted):
                        this.ServiceFactorAdjusted = (double?)info.GetValue(nameof(this.ServiceFactorAdjusted), typeof(double?));
                        break;
                    case nameof(this.MaxAltitude):
                        this.MaxAltitude = (SZDouble?)info.GetValue(nameof(this.MaxAltitude), typeof(SZDouble?));
                        break;
                    case nameof(this.MaxAmbientTemperature):
                        this.MaxAmbientTemperature = (SZDouble?)info.GetValue(nameof(this.MaxAmbientTemperature), typeof(SZDouble?));
                        break;
                }
            }
        }

        /// <summary>
        /// Gets the Gearbox Id
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Gets the Gearbox OrderNumber
        /// </summary>
        public string GearboxOrderNumber { get; }

        /// <summary>
        /// Gets the Gearbox Type
        /// </summary>
        public GearboxType TypeId { get; }

        /// <summary>
        /// Gets the Gearbox Type
        /// </summary>
        public string Type { get; }

        /// <summary>
        /// Gets the Gearbox Short Type
        /// </summary>
        public string ShortType { get; }

        /// <summary>
        /// Gets the transmission ratio
        /// </summary>
        public double Ratio { get; }

        /// <summary>
        /// Gets the gearbox output torque as required by the load dimensioning
        /// </summary>
        public double OutputTorque { get; }

        /// <summary>
        /// Gets the service factor as required by the load dimensioning
        /// </summary>
        public double? ServiceFactor { get; }

        /// <summary>
        /// Gets the output speed as required by the load dimensioning
        /// </summary>
        public double OutputSpeed { get; }

        /// <summary>
        /// Gets the maximum output speed according to catalogue data [rpm]
        /// </summary>
        public double MaxOutputSpeed { get; }

        /// <summary>
        /// Gets the rated output torque according to catalogue data [N m]
        /// </summary>
        public SZDouble RatedOutputTorque { get; }

        /// <summary>
        /// Gets the emergency output torque according to catalogue data [N m]
        /// This is the maximum torque for the service life of A50
        /// </summary>
        public SZDouble EmergencyOutputTorque { get; }

        /// <summary>
        /// Gets the stall output torque according to catalogue data [N m]
        /// This is the stall torque (equal to or above approx. 150 % of the resting torque) on the output shaft of the gearbox (output)
        /// </summary>
        public double? StallOutputTorque { get; }

        /// <summary>
        /// Gets the maximum output torque according to catalogue data [N m]
        /// This is the stall torque (equal to or above approx. 150 % of the resting torque) on the output shaft of the gearbox (output)
        /// </summary>
        public double? MaxOutputTorque { get; }

        /// <summary>
        /// Gets the maximum dynamic output torque according to catalogue data [N m]
        /// This is the output torque for the highest load torque as required by the load dimensioning
        /// </summary>
        public double MaxDynamicOutputTorque { get; }

        /// <summary>
        /// Gets the size index according to catalogue data
        /// </summary>
        public SZDouble? SizeIndex { get; }

        /// <summary>
        /// Gets the maximum input speed according to catalogue data [rpm]
        /// This is the limits the input speed for a given output speed
        /// </summary>
        public SZDouble MaxInputSpeed { get; }

        /// <summary>
        /// Gets the number of stages according to catalogue data [-]
        /// </summary>
        public long Stages { get; }

        /// <summary>
        /// Gets the shaft length [mm]
        /// </summary>
        public double? ShaftLength { get; }

        /// <summary>
        /// Gets the shaft diameter [mm]
        /// </summary>
        public double? ShaftDiameter { get; }

        /// <summary>
        /// Gets the output shaft type
        /// </summary>
        public GearboxOutputType? OutputType { get; }

        /// <summary>
        /// Gets the maximum input permitted during thermal operation according to catalogue data [rpm]
        /// </summary>
        public SZDouble? MaxThermalInputSpeedTimeConstant { get; }

        /// <summary>
        /// Gets the gearbox output torque [N m] as required by the load dimensioning adjusted to service factor
        /// </summary>
        public double OutputTorqueAdjusted { get; }

        /// <summary>
        /// Gets the output speed [rpm] as required by the load dimensioning adjusted to service factor
        /// </summary>
        public double OutputSpeedAdjusted { get; }

        /// <summary>
        /// Gets the service factor according to load dimensioning adjusted to service factor
        /// </summary>
        public double? ServiceFactorAdjusted { get; }

        /// <summary>
        /// Gets the MaxAltitude
        /// </summary>
        public SZDouble? MaxAltitude { get; }

        /// <summary>
        /// Gets the MaxAmbientTemperature
        /// </summary>
        public SZDouble? MaxAmbientTemperature { get; }

        /// <summary>
        /// Compares every field in four groups and returns false at the first difference.
        /// Floating-point fields go through Double.IsEqual rather than ==, so the comparison rule
        /// is whatever that helper applies.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The cast happens before the reference check. A null or a foreign type becomes null
            // here and is rejected below.
            var toCompare = obj as GearBoxData;
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (ReferenceEquals(toCompare, null))
            {
                return false;
            }

            if (!this.Block1Equals(toCompare))
            {
                return false;
            }

            if (!this.Block2Equals(toCompare))
            {
                return false;
            }

            if (!this.Block3Equals(toCompare))
            {
                return false;
            }

            if (!this.Block4Equals(toCompare))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Block 4 compares the environmental limits, altitude and ambient temperature.
        /// </summary>
        private bool Block4Equals(GearBoxData toCompare)
        {
            if (!Double.IsEqual(this.MaxAltitude, toCompare.MaxAltitude))
            {
                return false;
            }

            if (!Double.IsEqual(this.MaxAmbientTemperature, toCompare.MaxAmbientTemperature))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Block 3 compares input speed limits, stages, shaft geometry, output type and the values
        /// adjusted to the service factor.
        /// </summary>
        private bool Block3Equals(GearBoxData toCompare)
        {
            if (!Double.IsEqual(this.MaxInputSpeed, toCompare.MaxInputSpeed))
            {
                return false;
            }

            if (!Long.IsEqual(this.Stages, toCompare.Stages))
            {
                return false;
            }

            if (!Double.IsEqual(this.ShaftLength, toCompare.ShaftLength))
            {
                return false;
            }

            if (!Double.IsEqual(this.ShaftDiameter, toCompare.ShaftDiameter))
            {
                return false;
            }

            // Nullable Equals treats two missing output types as equal, and treats a missing type
            // as different from any present one.
            if (!this.OutputType.Equals(toCompare.OutputType))
            {
                return false;
            }

            if (!Double.IsEqual(this.MaxThermalInputSpeedTimeConstant, toCompare.MaxThermalInputSpeedTimeConstant))
            {
                return false;
            }

            if (!Double.IsEqual(this.OutputSpeedAdjusted, toCompare.OutputSpeedAdjusted))
            {
                return false;
            }

            if (!Double.IsEqual(this.OutputTorqueAdjusted, toCompare.OutputTorqueAdjusted))
            {
                return false;
            }

            if (!Double.IsEqual(this.ServiceFactorAdjusted, toCompare.ServiceFactorAdjusted))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Block 2 compares the speeds and the catalogue torque limits.
        /// </summary>
        private bool Block2Equals(GearBoxData toCompare)
        {
            if (!Double.IsEqual(this.OutputSpeed, toCompare.OutputSpeed))
            {
                return false;
            }

            if (!Double.IsEqual(this.MaxOutputSpeed, toCompare.MaxOutputSpeed))
            {
                return false;
            }

            if (!Double.IsEqual(this.StallOutputTorque, toCompare.StallOutputTorque))
            {
                return false;
            }

            if (!Double.IsEqual(this.MaxOutputTorque, toCompare.MaxOutputTorque))
            {
                return false;
            }

            if (!Double.IsEqual(this.MaxDynamicOutputTorque, toCompare.MaxDynamicOutputTorque))
            {
                return false;
            }

            if (!Double.IsEqual(this.RatedOutputTorque, toCompare.RatedOutputTorque))
            {
                return false;
            }

            if (!Double.IsEqual(this.EmergencyOutputTorque, toCompare.EmergencyOutputTorque))
            {
                return false;
            }

            if (!Double.IsEqual(this.SizeIndex, toCompare.SizeIndex))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Block 1 compares identity and type fields with ordinal string equality, where two nulls
        /// count as equal. It then compares the ratio, the required torque and the service factor.
        /// </summary>
        private bool Block1Equals(GearBoxData toCompare)
        {
            if (!string.Equals(this.Id, toCompare.Id))
            {
                return false;
            }

            if (!string.Equals(this.GearboxOrderNumber, toCompare.GearboxOrderNumber))
            {
                return false;
            }

            if (this.TypeId != toCompare.TypeId)
            {
                return false;
            }

            if (!string.Equals(this.Type, toCompare.Type))
            {
                return false;
            }

            if (!string.Equals(this.ShortType, toCompare.ShortType))
            {
                return false;
            }

            if (!Double.IsEqual(this.Ratio, toCompare.Ratio))
            {
                return false;
            }

            if (!Double.IsEqual(this.OutputTorque, toCompare.OutputTorque))
            {
                return false;
            }

            if (!Double.IsEqual(this.ServiceFactor, toCompare.ServiceFactor))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Every field that Equals compares is fed in here. If Double.IsEqual accepts values that
        /// are close but not identical, two records can be equal and still hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(this.Id);
            hashCode.Add(this.GearboxOrderNumber);
            hashCode.Add(this.TypeId);
            hashCode.Add(this.Type);
            hashCode.Add(this.ShortType);
            hashCode.Add(this.Ratio);
            hashCode.Add(this.OutputTorque);
            hashCode.Add(this.ServiceFactor);
            hashCode.Add(this.OutputSpeed);
            hashCode.Add(this.MaxOutputSpeed);
            hashCode.Add(this.RatedOutputTorque);
            hashCode.Add(this.EmergencyOutputTorque);
            // A missing stall torque hashes the same as a stored value of 1. For example, null and
            // 1.0 both add 1, and only Equals can tell them apart.
            hashCode.Add(this.StallOutputTorque.GetValueOrDefault(1));
            hashCode.Add(this.MaxOutputTorque.GetValueOrDefault(1));
            hashCode.Add(this.MaxDynamicOutputTorque);
            hashCode.Add(this.SizeIndex);
            hashCode.Add(this.MaxInputSpeed);
            hashCode.Add(this.Stages);
            hashCode.Add(this.ShaftLength);
            hashCode.Add(this.ShaftDiameter);
            // The +1 keeps a present output type whose hash is 0 apart from a missing one, which
            // adds 0.
            hashCode.Add(this.OutputType.HasValue ? this.OutputType.GetHashCode() + 1 : 0);
            hashCode.Add(this.MaxThermalInputSpeedTimeConstant);
            hashCode.Add(this.OutputSpeedAdjusted);
            hashCode.Add(this.OutputTorqueAdjusted);
            hashCode.Add(this.ServiceFactorAdjusted);
            hashCode.Add(this.MaxAltitude);
            hashCode.Add(this.MaxAmbientTemperature);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Writes each property under its own name. The deserializing constructor reads the same
        /// names back.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                // The explicit check gives a clear message instead of a NullReferenceException
                // from the first AddValue call.
                throw new ArgumentNullException(nameof(info), "serialization info is null");
            }

            // GetType() on a null string property throws here. So every such field must be set
            // before serialization.
            info.AddValue(nameof(this.Id), this.Id, this.Id.GetType());
            info.AddValue(nameof(this.GearboxOrderNumber), this.GearboxOrderNumber, this.GearboxOrderNumber.GetType());
            // The enum is stored under the name TypeId, the name the deserializing constructor
            // reads it from.
            info.AddValue(nameof(this.TypeId), this.TypeId, this.TypeId.GetType());
            info.AddValue(nameof(this.Type), this.Type, this.Type.GetType());
            info.AddValue(nameof(this.ShortType), this.ShortType, this.ShortType.GetType());
            info.AddValue(nameof(this.Ratio), this.Ratio, this.Ratio.GetType());
            info.AddValue(nameof(this.OutputTorque), this.OutputTorque, this.OutputTorque.GetType());
            info.AddValue(nameof(this.ServiceFactor), this.ServiceFactor, typeof(double?));
            info.AddValue(nameof(this.OutputSpeed), this.OutputSpeed, this.OutputSpeed.GetType());
            info.AddValue(nameof(this.MaxOutputSpeed), this.MaxOutputSpeed, this.MaxOutputSpeed.GetType());
            info.AddValue(nameof(this.RatedOutputTorque), this.RatedOutputTorque, this.RatedOutputTorque.GetType());
            info.AddValue(nameof(this.EmergencyOutputTorque), this.EmergencyOutputTorque, this.EmergencyOutputTorque.GetType());
            info.AddValue(nameof(this.StallOutputTorque), this.StallOutputTorque, typeof(double?));
            info.AddValue(nameof(this.MaxOutputTorque), this.MaxOutputTorque, typeof(double?));
            info.AddValue(nameof(this.MaxDynamicOutputTorque), this.MaxDynamicOutputTorque, this.MaxDynamicOutputTorque.GetType());
            info.AddValue(nameof(this.SizeIndex), this.SizeIndex, typeof(SZDouble?));
            info.AddValue(nameof(this.MaxInputSpeed), this.MaxInputSpeed, this.MaxInputSpeed.GetType());
            info.AddValue(nameof(this.Stages), this.Stages, this.Stages.GetType());
            info.AddValue(nameof(this.ShaftLength), this.ShaftLength, typeof(double?));
            info.AddValue(nameof(this.ShaftDiameter), this.ShaftDiameter, typeof(double?));
            info.AddValue(nameof(this.OutputType), this.OutputType, typeof(GearboxOutputType?));
            info.AddValue(nameof(this.MaxThermalInputSpeedTimeConstant), this.MaxThermalInputSpeedTimeConstant, typeof(SZDouble?));
            info.AddValue(nameof(this.OutputSpeedAdjusted), this.OutputSpeedAdjusted, this.OutputSpeedAdjusted.GetType());
            info.AddValue(nameof(this.OutputTorqueAdjusted), this.OutputTorqueAdjusted, this.OutputTorqueAdjusted.GetType());
            info.AddValue(nameof(this.ServiceFactorAdjusted), this.ServiceFactorAdjusted, typeof(double?));
            info.AddValue(nameof(this.MaxAltitude), this.MaxAltitude, typeof(SZDouble?));
            info.AddValue(nameof(this.MaxAmbientTemperature), this.MaxAmbientTemperature, typeof(SZDouble?));
        }
    }
}
