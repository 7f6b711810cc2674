using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Plugin
{
    public interface IMotionControlAxisAccessor
    {
        /// <summary>
        /// Returns the number of axes of the given type connected to the device.
        /// </summary>
        int GetConnectedAxesCount(Device device, string axisType);

        /// <summary>
        /// Returns the number of axes connected to the device that carry any safety function.
        /// </summary>
        int GetAxesWithSafetyFlagsCount(Device device);
    }
}
