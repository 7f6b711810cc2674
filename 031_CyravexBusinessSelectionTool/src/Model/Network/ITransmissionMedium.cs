/*
 * Extends INode with a medium name, a nullable Y position and a visibility flag.
 */
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model.Network
{
    public interface ITransmissionMedium : INode
    {
        string MediumName { get; set; }

        double? NetworkingPositionY { get; set; }

        bool NetworkingVisibility { get; set; }
    }
}
