/*
 * Measures an AxesModelOne against two budgets for a given Device: a fixed pool of 2400
 * motion-control credits and a plain axis count for configuration limits. For each axis kind, the
 * connected count is the sum over every accessor provider and the requested count comes from the
 * model. For credits, both counts are weighted by the AxisCreditsLimits costs. Unlike
 * AxisCreditsLimits, the credit pool is not read from a device, and the space-left result is not
 * clamped.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;
using Cyravex.Plugin.MotionControl;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure
{
	class AxisLimits
	{
		/// <summary>
		/// Fixed at 2400 in the constructor. It does not depend on the device or model passed to
		/// the methods.
		/// </summary>
		private readonly int _maxMotionControlCredits;
		private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;

		public AxisLimits(IMotionControlAccessorProvider motionControlAccessorProvider)
		{
			_motionControlAccessorProvider = motionControlAccessorProvider;
			_maxMotionControlCredits = 2400;
		}

		/// <summary>
		/// Adds the count reported by every provider for the device property key of the axis type.
		/// With no providers the result is 0.
		/// </summary>
		public int GetConnectedAxisCount(AxisType axisType, Device device)
		{
			int claimedAxis = 0;
			foreach (var provider in _motionControlAccessorProvider.Providers)
			{
				claimedAxis += provider.GetConnectedAxesCount(device, AxisTypes.GetDevicePropertyKey(axisType));
			}

			return claimedAxis;
		}

		/// <summary>
		/// Example: 2000 credits used gives (2400 - 2000) / 80 = 5 more position axes. If usage
		/// reaches 2500, rotation space is -100 / 40 = -2, a negative result. A creditsPerAxis of
		/// zero throws.
		/// </summary>
		public int SpaceLeftForMotionControlAxis(int creditsPerAxis, AxesModelOne model, Device device)
		{
			return (_maxMotionControlCredits - UsedMotionControlCredits(model, device)) / creditsPerAxis;
		}

		/// <summary>
		/// Counts axes, not credits. Each feed, position, spindle and auxiliary spindle axis adds
		/// one, whether it is connected through a provider or requested in the model.
		/// </summary>
		public int UsedConfigurationLimits(AxesModelOne model, Device device)
		{
			var claimedAxis = GetConnectedAxisCount(AxisType.FeedAxis, device);
			var usedConfigurationLimits = claimedAxis + model.NcFeedAxes;

			claimedAxis = GetConnectedAxisCount(AxisType.NcPositionAxisAxis, device);
			usedConfigurationLimits += claimedAxis + model.NcPositionAxes;

			claimedAxis = GetConnectedAxisCount(AxisType.NcSpindleAxis, device);
			usedConfigurationLimits += claimedAxis + model.NcSpindles;

			claimedAxis = GetConnectedAxisCount(AxisType.NcAuxiliarySpindleAxis, device);
			usedConfigurationLimits += claimedAxis + model.NcAuxiliarySpindles;

			return usedConfigurationLimits;
		}

		/// <summary>
		/// Weights are 40 for rotation axes and measuring inputs, 80 for position axes and external
		/// encoders, 160 for synchronizing axes and cam tracks, and 20 for output cams. Example: 1
		/// connected rotation axis plus 2 in the model gives 3 * 40 = 120.
		/// </summary>
		private int UsedMotionControlCredits(AxesModelOne model, Device device)
		{
			var claimedAxis = GetConnectedAxisCount(AxisType.RotationAxis, device) * AxisCreditsLimits.RotationAxesCredits;
			var usedMotionControlCredits = claimedAxis + model.RotationAxes * AxisCreditsLimits.RotationAxesCredits;

			claimedAxis = GetConnectedAxisCount(AxisType.PositionAxis, device) * AxisCreditsLimits.PositioningAxesCredits;
			usedMotionControlCredits += claimedAxis + model.PositionAxes * AxisCreditsLimits.PositioningAxesCredits;

			claimedAxis = GetConnectedAxisCount(AxisType.SynchronizingAxisAxis, device) * AxisCreditsLimits.SynchronousAxesCredits;
			usedMotionControlCredits += claimedAxis + model.SynchronizationAxes * AxisCreditsLimits.SynchronousAxesCredits;

			claimedAxis = GetConnectedAxisCount(AxisType.ExternalEncoderAxis, device) * AxisCreditsLimits.PositioningAxesCredits;
			usedMotionControlCredits += claimedAxis + model.ExternalEncoders * AxisCreditsLimits.PositioningAxesCredits;

			claimedAxis = GetConnectedAxisCount(AxisType.MeasuringInputAxis, device) * AxisCreditsLimits.RotationAxesCredits;
			usedMotionControlCredits += claimedAxis + model.MeasuringInputs * AxisCreditsLimits.RotationAxesCredits;

			// Output cams use a literal 20 credits, half the rotation cost, rather than a shared
			// constant.
			claimedAxis = GetConnectedAxisCount(AxisType.OutputCamAxisAxis, device) * 20;
			usedMotionControlCredits += claimedAxis + model.OutputCams * 20;

			claimedAxis = GetConnectedAxisCount(AxisType.CamTrackAxis, device) * AxisCreditsLimits.SynchronousAxesCredits;
			usedMotionControlCredits += claimedAxis + model.CamTracks * AxisCreditsLimits.SynchronousAxesCredits;

			return usedMotionControlCredits;
		}
	}
}
