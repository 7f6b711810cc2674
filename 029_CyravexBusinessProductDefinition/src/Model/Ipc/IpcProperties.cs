using System.Diagnostics;

using Cyravex.Business.ProductDefinition.Debugging.Attributes;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Runtime.Serialization;

namespace Cyravex.Business.ProductDefinition.Model.Ipc
{
    /// <summary>
    /// Child class of IpcManager. Objects of this type are used to distingish Ipc values coming from the backend from local values
    /// </summary>
    [DebuggerDisplay("Id={Id}, Name={Name}, BasicEquipment={BasicEquipment}, EuroPriceFactor={EuroPriceFactor}")]
    public class IpcProperties : DeliveryElement
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IpcProperties"/> class.
        /// </summary>
        /// <param name="basicEquipment"></param>
        /// <param name="euroPriceFactor"></param>
        public IpcProperties(string basicEquipment, double euroPriceFactor) : base(string.Empty, typeof(IpcProperties).Name, true)
        {
            // The element name is always empty for instances built here. The type name is fixed to
            // this class name and the Id is initialized.
            BasicEquipment = basicEquipment;
            EuroPriceFactor = euroPriceFactor;
        }

        /// <summary>
        /// Constructor of the broker
        /// </summary>
        /// <param name="typeName">Name of the type which should be instanciated for this broker.</param>
        /// <param name="initializeId">Determains if the Id should be initialized or if it is already initialized.</param>
        public IpcProperties(string typeName, bool initializeId) : base(typeName, initializeId)
        {

        }

        /// <summary>
        /// Constructor for serialization
        /// </summary>
        /// <param name="context"></param>
        public IpcProperties(IDeserializationContext context) : base(context)
        {
            // Values are read in the exact order Serialize writes them after the base data:
            // BasicEquipment, then EuroPriceFactor. Reordering either side shifts every later
            // value in the stream.
            BasicEquipment = context.ReadString();
            EuroPriceFactor = context.ReadDouble();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Basic equipment of the ipc.
        /// </summary>
        [PersistentAttribute]
        public string BasicEquipment { get; set; }

        /// <summary>
        /// Euro price for ipc.
        /// </summary>
        [PersistentAttribute]
        public double EuroPriceFactor { get; set; }

        #endregion Properties

        #region Serialization

        /// <inheritdoc/>
        public override void Serialize(ISerializationContext context)
        {
            base.Serialize(context);

            // Must stay in step with the deserialization constructor, which reads these two values
            // in this order right after the base element.
            context.Write(BasicEquipment);
            context.Write(EuroPriceFactor);
        }

        #endregion Serialization
    }
}
