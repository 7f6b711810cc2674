/*
 * Shared base for the NC axis and spindle options. It fixes Max at 999999 and forwards its
 * arguments to AxisOption, which takes the data provider before the axis limits, the reverse of
 * this constructor's order.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Structure.Options
{
    internal abstract class NcAxisOption : AxisOption
    {
        protected NcAxisOption(ILocalizationService localizationService, 
                               AxesModel828D model, 
                               Device device, 
                               AxisLimits axisLimits, 
                               ISinumerik828DDataProvider dataProvider) 
            : base(localizationService, model, device, dataProvider, axisLimits)
        {
        }

        public override int Max => 999999;
    }
}
