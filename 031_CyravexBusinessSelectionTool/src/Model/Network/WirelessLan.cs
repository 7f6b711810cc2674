/*
 * Represents a wireless LAN as a transmission medium with a stored vertical position and a
 * visibility flag. The two values are written by GetObjectData and read back by the serialization
 * constructor under matching entry names. Their setters raise a change notification that carries
 * the previous value. Clone gets a new instance from SolutionFactory and copies properties onto
 * it.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Model.Network
{
    [Serializable]
    public class WirelessLan : Identifiable, ITransmissionMedium
    {
        public WirelessLan()
        {
            Type = "WirelessLan";
            // Visibility defaults to true only for objects created through this constructor.
            NetworkingVisibility = true;
        }

        /// <summary>
        /// This constructor does not chain to the parameterless one, so an entry missing from the
        /// stream leaves the position null and visibility false rather than true.
        /// </summary>
        protected WirelessLan(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            foreach (SerializationEntry entry in info)
            {
                if (entry.Name == "NetworkingPositionY")
                {
                    // A null position is stored as a null entry and unboxes back to null through
                    // the nullable cast.
                    _networkingPositionY = (double?)entry.Value;
                }
                else if (entry.Name == "NetworkingVisibility")
                {
                    _networkingVisibility = (bool)entry.Value;
                }
            }
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            base.GetObjectData(info, context);
            // These entry names must match the strings the serialization constructor compares
            // against, or the values are lost on reload.
            info.AddValue("NetworkingPositionY", NetworkingPositionY);
            info.AddValue("NetworkingVisibility", NetworkingVisibility);
        }

        public string MediumName
        {
            // MediumName is an alias for Name, so setting either one changes both.
            get => Name;
            set => Name = value;
        }

        private double? _networkingPositionY;
        [Persistent]
        public double? NetworkingPositionY
        {
            get => _networkingPositionY;
            set
            {
                // The previous value is captured before assignment so the notification can report
                // it; the notification is raised even when the value does not change.
                var oldValue = _networkingPositionY;
                _networkingPositionY = value;
                NotifyPropertyChanged((Expression<Func<double?>>)(() => NetworkingPositionY), oldValue);
            }
        }

        private bool _networkingVisibility;
        [Persistent]
        public bool NetworkingVisibility
        {
            get => _networkingVisibility;
            set
            {
                var oldValue = _networkingVisibility;
                _networkingVisibility = value;
                NotifyPropertyChanged((Expression<Func<bool>>)(() => NetworkingVisibility), oldValue);
            }
        }

        public override object Clone()
        {
            // Construction goes through SolutionFactory rather than new, and the instance is then
            // overwritten by CopyPropertiesTo.
            WirelessLan wirelessLan = SolutionFactory.CreateWirelessLan();
            CopyPropertiesTo(wirelessLan);
            return wirelessLan;
        }
    }
}
