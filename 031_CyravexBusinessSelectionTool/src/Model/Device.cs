/*
 * Holds a device in the selection model, with four persistent values that raise change
 * notifications and support ISerializable-style custom serialization. Its three NetworkPlacement
 * helpers are not serialized. Every constructor rebuilds them by calling
 * InitializeNetworkProperties.
 */
using System;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    ///  Represents a device.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Id={Id}, Name={Name}, DeviceTypeId={DeviceTypeId}, Type={Type}")]
    public class Device : Identifiable, IProduct
    {
        #region fields
        /// <summary>
        /// Backing fields for the four [Persistent] properties. GetObjectData writes them and the
        /// serialization constructor reads them back under matching key names.
        /// </summary>
        private DateTime _creationTime;
        private string _deviceTypeId;
        private bool _isOrder;
        private DateTime _lastWriteTime;
        #endregion

        #region propeties

        [Persistent]
        public DateTime CreationTime
        {
            get { return _creationTime; }

            // The setters have no equality check. Each assignment stores the value, then passes
            // the expression and the previous value to NotifyPropertyChanged, even when the value
            // is unchanged.
            set
            {
                var oldValue = _creationTime;
                _creationTime = value;
                NotifyPropertyChanged(() => CreationTime, oldValue);
            }
        }

        /// <summary>
        /// Set only by InitializeNetworkProperties, which creates it with this device as owner and
        /// the label "Dc24Volt".
        /// </summary>
        public NetworkPlacement Dc24VoltProperties
        {
            get; private set;
        }

        [Persistent]
        public string DeviceTypeId
        {
            get { return _deviceTypeId; }

            set
            {
                var oldValue = _deviceTypeId;
                _deviceTypeId = value;
                NotifyPropertyChanged(() => DeviceTypeId, oldValue);
            }
        }

        [Persistent]
        public bool IsOrder
        {
            get { return _isOrder; }

            set
            {
                var oldValue = _isOrder;
                _isOrder = value;
                NotifyPropertyChanged(() => IsOrder, oldValue);
            }
        }

        [Persistent]
        public DateTime LastWriteTime
        {
            get { return _lastWriteTime; }

            set
            {
                var oldValue = _lastWriteTime;
                _lastWriteTime = value;
                NotifyPropertyChanged(() => LastWriteTime, oldValue);
            }
        }
        public NetworkPlacement LogicalNetworkProperties { get; private set; }
        public NetworkPlacement PhysicalNetworkProperties { get; private set; }
        #endregion

        #region constructors
        /// <summary>
        /// Leaves Name, DeviceTypeId, Type and IsOrder at their defaults. Only the network helpers
        /// are created.
        /// </summary>
        public Device()
        {
            InitializeNetworkProperties();
        }

        public Device(string name, string deviceTypeId)
        {
            Name = name;
            DeviceTypeId = deviceTypeId;
            Type = "Device";
            IsOrder = false;
            InitializeNetworkProperties();
        }

        /// <summary>
        /// Restores the four values through their setters using the same keys GetObjectData writes.
        /// It then recreates the network helpers, since they are not stored.
        /// </summary>
        protected Device(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            CreationTime = info.GetDateTime("CreationTime");
            DeviceTypeId = info.GetString("DeviceTypeId");
            IsOrder = info.GetBoolean("IsOrder");
            LastWriteTime = info.GetDateTime("LastWriteTime");
            InitializeNetworkProperties();
        }
        #endregion

        #region methods
        /// <summary>
        /// The key strings must stay in step with the serialization constructor, or deserialization
        /// will fail to find them.
        /// </summary>
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if(info == null)
                throw new ArgumentNullException(nameof(info));
            base.GetObjectData(info, context);
            info.AddValue("CreationTime", CreationTime);
            info.AddValue("DeviceTypeId", DeviceTypeId);
            info.AddValue("IsOrder", IsOrder);
            info.AddValue("LastWriteTime", LastWriteTime);
        }

        /// <summary>
        /// Replaces all three placements with fresh instances, so any state held by the previous
        /// ones is discarded.
        /// </summary>
        internal void InitializeNetworkProperties()
        {
            PhysicalNetworkProperties = new NetworkPlacement(this ,"PhysicalNetwork");
            LogicalNetworkProperties = new NetworkPlacement(this, "LogicalNetwork");
            Dc24VoltProperties = new NetworkPlacement(this, "Dc24Volt");
        }


        #region properties
        public string ProductType => DeviceTypeId;

        #endregion


        /// <summary>
        /// Creates the copy through SolutionFactory from Name and DeviceTypeId, then lets
        /// CopyPropertiesTo transfer the remaining property values.
        /// </summary>
        public override Object Clone()
        {
            Device device = SolutionFactory.CreateDevice(Name, DeviceTypeId);
            CopyPropertiesTo(device);
            return device;
        }

        /// <summary>
        /// Only another Device is accepted, and any other type raises ArgumentException before the
        /// base update runs.
        /// </summary>
        public void Update(object obj)
        {
            Device device = obj as Device;
            if (null == device)
                throw new ArgumentException("obj is not of type Device");
            base.Update(obj);
        }
        #endregion
    }
}
