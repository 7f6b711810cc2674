/*
 * Represents a physical link from a connector or network interface to a target node. Every
 * constructor chains to the parameterless one, so the Type tag is always set. Clone rebuilds the
 * link through the constructor that matches the runtime type of Source, then copies the remaining
 * properties onto the copy.
 */
using System;
using System.Runtime.Serialization;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model.Network
{
    [Serializable]
    public class PhysicalConnection : IdentifiableAssociation
    {
        public PhysicalConnection(IConnector source, Identifiable target) : this()
        {
            // If source is not an Identifiable, the as-cast yields null, and Source is set to null
            // instead of throwing.
            Source = (INode)(source as Identifiable);
            // A direct cast, so a target that does not implement INode throws InvalidCastException
            // here.
            Target = (INode)target;
        }

        public PhysicalConnection(INetworkInterface source, Identifiable target) : this()
        {
            Source = (INode)(source as Identifiable);
            Target = (INode)target;
        }

        public PhysicalConnection()
        {
            Type = "PhysicalConnection";
        }

        protected PhysicalConnection(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public override object Clone()
        {
            PhysicalConnection newPhysicalConnection;

            // Checking IConnector first means a Source implementing both interfaces is rebuilt
            // through the connector constructor.
            if (Source is IConnector)
            {
                newPhysicalConnection = new PhysicalConnection(Source as IConnector, Target as Identifiable);
            }
            else if (Source is INetworkInterface)
            {
                newPhysicalConnection = new PhysicalConnection(Source as INetworkInterface, Target as Identifiable);
            }
            else
            {
                // A connection whose Source is null or of another type cannot be cloned.
                throw new TypeAccessException("Source");
            }
            CopyPropertiesTo(newPhysicalConnection);
            return newPhysicalConnection;
        }

        // -------------------- shortcuts ----------------------

        public ITransmissionMedium TransmissionMedium => Target as ITransmissionMedium;
    }
}
