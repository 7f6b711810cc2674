/*
 * Counts how many axes of one type are connected to a device by summing the answers of every
 * registered motion control accessor provider.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Plugin.MotionControl;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Structure
{
    internal class AxisLimits
    {
        private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;

        public AxisLimits(IMotionControlAccessorProvider motionControlAccessorProvider)
        {
            _motionControlAccessorProvider = motionControlAccessorProvider;
        }

        /// <summary>
        /// The axis type is turned into a device property key on each call. With providers
        /// reporting 2 and 3 the result is 5, and with no providers it is 0.
        /// </summary>
        public int GetConnectedAxisCount(AxisType axisType, Device device)
        {
            var localAxisCount = 0;
            foreach (var provider in _motionControlAccessorProvider.Providers)
            {
                localAxisCount += provider.GetConnectedAxesCount(device, AxisTypes.GetDevicePropertyKey(axisType));
            }

            return localAxisCount;
        }
    }
}
