using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.Business.SelectionTool.DeviceCreation
{
    /// <summary>
    /// An instance of this class is sent to a DeviceFamily module as an <see cref="IResult.Argument"/> in a IResult.
    /// By Evaluating a rule with this module, we pass this object to other classes. <br />
    /// All changings on
    /// <see cref="Model.Device"/>/<see cref="Cyravex.Graph.IGraph"/> that must be
    /// done after device creation for a specific rule must be done here.
    /// </summary>
    public interface IDeviceFactoryModifier
    {
        /// <summary>
        /// set the device
        /// </summary>
        /// <param name="device">the device</param>
        void SetDevice(Device device);
    }
}
