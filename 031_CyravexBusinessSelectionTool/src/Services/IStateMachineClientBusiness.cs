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

        /// <summary>
        /// Selects the given objects in structure view (the business state machine moves to the matching selected state).
        /// </summary>
        void SelectAccessory(Accessory accessory);
        void SelectDevice(Device device);
        void SelectDevices(IEnumerable<Device> devices);
        void SelectModule(Module module);
        void SelectModules(IEnumerable<Module> modules);
        void SelectProject(Project project);
        void SelectProjects(IEnumerable<Project> projects);
        void SelectRack(Rack rack);
        void SelectRacks(IEnumerable<Rack> racks);
        void SelectSlot(Slot slot);

        /// <summary>
        /// Leaves every selection (the state machine goes back to waiting for input); 080's NavigationManager calls it.
        /// </summary>
        void ClearSelection();
    }
}
