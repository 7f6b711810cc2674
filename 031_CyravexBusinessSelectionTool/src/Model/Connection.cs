using System;
using System.Runtime.Serialization;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// A typed link between two identifiables (see <see cref="ConnectionTypes"/>), added with
    /// <see cref="Helper.ConnectionHelper"/>.
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Id={Id}, ConnectionType={ConnectionType}")]
    public class Connection : IdentifiableAssociation
    {
        public Connection()
        {
            Type = nameof(Connection);
        }

        protected Connection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Kept in the property bag under <see cref="GraphProperties.Connection.ConnectionType"/>.
        /// </summary>
        public string ConnectionType
        {
            get { return this[GraphProperties.Connection.ConnectionType] as string; }
            set { this[GraphProperties.Connection.ConnectionType] = value; }
        }

        public override object Clone()
        {
            var clone = new Connection();
            CopyPropertiesTo(clone);
            return clone;
        }
    }
}
