/*
 * Read-only holder for a motion controller's id, name and device type, passed to adapter
 * operations.
 */
namespace Shared.Project.Infrastructure.Adapter.Interfaces
{
    public class MotionControlInfo
    {
        public string DeviceType { get; }
        public string MotionControlID { get; }
        public string Name { get; }

        /// <summary>
        /// Argument order differs from property order: deviceTypeId is stored as DeviceType.
        /// </summary>
        public MotionControlInfo(string motionControlID, string name, string deviceTypeId)
        {
            MotionControlID = motionControlID;
            Name = name;
            DeviceType = deviceTypeId;
        }
    }
}
