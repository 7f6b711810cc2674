/*
 * Plain IAxis implementation whose axis type and safety flags are freely settable properties.
 */
using Cyravex.Plugin.MotionControl;

namespace Desktop.Project.PlugIn.Types
{
    internal class TstAxis : IAxis
    {
        public AxisType AxisType { get; set; }


        public SafetyFlags Flags { get; set; }
    }
}
