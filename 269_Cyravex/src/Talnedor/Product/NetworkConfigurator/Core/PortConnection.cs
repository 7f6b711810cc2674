/*
 * Describes one connection between two ports: its configuration type, the transmission medium, and
 * the left and right port. All are init-only, so they are set only by object initialisers.
 */
using Cyravex.Business.SelectionTool.Model.Network;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Core
{
    #region USING

    #endregion

    public class PortConnection
    {
        #region PROPERTIES

        public ConnectionConfigTypes ConnectionConfigTypes
        {
            get; init;
        }

        public ITransmissionMedium TransmissionMedium
        {
            get; init;
        }

        public Port LeftPort
        {
            get; init;
        }

        public Port RightPort
        {
            get; init;
        }

        #endregion
    }
}
