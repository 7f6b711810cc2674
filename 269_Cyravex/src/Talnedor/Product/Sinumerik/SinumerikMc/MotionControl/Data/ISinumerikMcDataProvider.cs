/*
 * Adds to the shared data provider a count of a device's connected axes of a given axis type.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Data;
internal interface ISinumerikMcDataProvider : ISinumerikDataProvider
{
    int ConnectedAxisCount(Device device, AxisType axisType);
}
