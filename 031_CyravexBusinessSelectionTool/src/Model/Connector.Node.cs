/*
 * Holds a connector's type as a ConnectorTypes value but takes, clones and serializes it as that
 * value's name. The string constructor, Clone and the serialization pair all round-trip through
 * Enum.Parse, so a stored name must match a ConnectorTypes member.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// A connection point of an article/device that is not an article of its own (see <see cref="Plug"/>
    /// and <see cref="Network.Antenna"/> for those that are).
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Id={Id}, ConnectorType={ConnectorType}")]
    public class Connector : Identifiable, IConnector
    {
        private ConnectorTypes _connectorType;

        /// <param name="connectorType">name of a <see cref="ConnectorTypes"/> value, e.g. "Plug"</param>
        public Connector(string connectorType)
        {
            Type = IdentifiableTypes.Connector;
            // Enum.Parse here is case-sensitive and throws for a name that is no ConnectorTypes
            // member, so "Plug" parses but "plug" throws.
            ConnectorType = (ConnectorTypes)Enum.Parse(typeof(ConnectorTypes), connectorType);
        }

        protected Connector(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads back the name that GetObjectData writes under the same key, so both sides must
            // keep that key.
            ConnectorType = (ConnectorTypes)Enum.Parse(typeof(ConnectorTypes), info.GetString(nameof(ConnectorType)));
        }

        [Persistent]
        public ConnectorTypes ConnectorType
        {
            get { return _connectorType; }
            set
            {
                // The old value is kept before assignment so the change notification can report
                // it.
                var oldValue = _connectorType;
                _connectorType = value;
                NotifyPropertyChanged(() => ConnectorType, oldValue);
            }
        }

        public override object Clone()
        {
            // The type is passed by name because the constructor takes a string.
            var clone = new Connector(ConnectorType.ToString());
            CopyPropertiesTo(clone);
            return clone;
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            base.GetObjectData(info, context);
            // The name is written, not the numeric value, to match the Enum.Parse on read.
            info.AddValue(nameof(ConnectorType), ConnectorType.ToString());
        }
    }
}
