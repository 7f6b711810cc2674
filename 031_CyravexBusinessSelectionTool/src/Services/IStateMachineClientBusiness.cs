using Cyravex.Business.SelectionTool.Model;
using Cyravex.State;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Interface representing the StateMachineClient of the business layer.
    /// </summary>
    public interface IStateMachineClientBusiness : IStateMachineClient
    {
        /// <summary>
        /// Gets the device, where the device unit is selected in structure view.
        /// </summary>
        /// <returns></returns>
        Device GetSelectedDevice();
        /// <summary>
        /// Gets the project, where the project is selected in structure view.
        /// </summary>
        /// <returns></returns>
        Project GetSelectedProject();
        /// <summary>
        /// Gets the slot, where the slot unit is selected in structure view.
        /// </summary>
        /// <returns></returns>
        Slot GetSelectedSlot();
    }
}
