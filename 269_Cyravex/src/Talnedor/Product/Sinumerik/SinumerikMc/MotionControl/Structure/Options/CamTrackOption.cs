/*
 * Sets up a motion-control axis option for cam track axes. The constructor only forwards its
 * services to MotionControlAxisOption. The overrides supply the axis type, two localization keys
 * and a resource figure of 160, and tie the option's value to the CamTracks property of the
 * AxesModelMc it was given.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Plugin.MotionControl;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure.Options;

internal class CamTrackOption : MotionControlAxisOption
{
    public CamTrackOption(
        ILocalizationService localizationService, AxesModelMc model, Device device, ISinumerikMcDataProvider dataProvider,
        IMotionControlAccessorProvider motionControlAccessorProvider
    ) : base(localizationService, model, device, dataProvider, motionControlAccessorProvider
    )
    {
    }

    protected override AxisType AxisType => AxisType.CamTrackAxis;
    protected override string DescriptionId => "CamTrackNumber.Description";
    protected override string HeaderId => "Sinumerik.MotionControl.CamTrack.Header";
    /// <summary>
    /// A fixed figure for this axis type, handed to the base class; ExternalEncoderOption supplies
    /// 80 instead.
    /// </summary>
    protected override int McResources => 160;

    protected override int GetValueFromModel() { return Model.CamTracks; }

    /// <summary>
    /// Both accessors use Model.CamTracks, so a value stored here is the one GetValueFromModel
    /// returns next.
    /// </summary>
    protected override void SetValueToModel(int value) { Model.CamTracks = value; }
}
