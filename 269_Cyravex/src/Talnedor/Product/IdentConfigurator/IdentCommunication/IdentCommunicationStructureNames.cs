/*
 * Holds the root node name that the communication factory reports as RootNodeName.
 */
namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentCommunication
{
    public class IdentCommunicationStructureNames
    {
        public const string RootName = "RfidConfigurator";
    }
}
