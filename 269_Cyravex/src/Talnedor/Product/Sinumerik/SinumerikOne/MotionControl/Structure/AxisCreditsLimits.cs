/*
 * Works out motion-control credit budgets for one device. The maximum credit count comes from
 * ISinumerikDevice. Credits in use are the configured plus connected PLC synchronous, positioning
 * and rotation axes, each weighted by a fixed per-axis cost. Free credits are turned into axis
 * counts by integer division. The public cost constants are also read by AxisLimits.
 */
using Cyravex.Talnedor.Product.Sinumerik.Rules;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure
{
	class AxisCreditsLimits
	{
		private readonly ISinumerikDevice _device;
		/// <summary>
		/// Per-axis credit costs. A synchronous axis costs four rotation axes and a positioning
		/// axis costs two.
		/// </summary>
		public const ushort RotationAxesCredits = 40;
		public const ushort PositioningAxesCredits = 80;
		public const ushort SynchronousAxesCredits = 160;

		public AxisCreditsLimits(ISinumerikDevice device)
		{
			_device = device;
		}

		/// <summary>
		/// Integer division truncates, so a device maximum of 2400 with 160 per axis gives 15, and
		/// 2450 gives 15 as well. A creditsPerAxis of zero throws DivideByZeroException.
		/// </summary>
		public int GetMaxAxisForMotionControlCredits(int creditsPerAxis)
		{
			return _device.GetMaxAxisMotionControlCredits() / creditsPerAxis;
		}

		public int GetMaxMotionControlCredits()
		{
			return _device.GetMaxAxisMotionControlCredits();
		}

		/// <summary>
		/// Example: a maximum of 1000 with 880 used gives 120 / 40 = 3 rotation axes. If usage
		/// exceeds the maximum, for example -100 / 40 = -2, the result is clamped to 0.
		/// </summary>
		public int SpaceLeftForMotionControlAxis(int creditsPerAxis)
		{
			var spaceLeft = (GetMaxMotionControlCredits() - UsedMotionControlCredits()) / creditsPerAxis;
			return System.Math.Max(0, spaceLeft);
		}

		/// <summary>
		/// Queries the device afresh on every call, so the result always reflects the current
		/// configured and connected counts.
		/// </summary>
		public int UsedMotionControlCredits()
		{
			var synchronousCredits =
				CalculateCredits(
					SynchronousAxesCredits,
					_device.GetConfiguredPlcS71500SynchronousAxisCount(),
					_device.GetConnectedPlcS71500SynchronousAxisCount()
				);
			var positioningCredits =
				CalculateCredits(
					PositioningAxesCredits,
					_device.GetConfiguredPlcS71500PositionAxisCount(),
					_device.GetConnectedPlcS71500PositionAxisCount()
				);
			var rotationCredits =
				CalculateCredits(
					RotationAxesCredits,
					_device.GetConfiguredPlcS71500RotationAxisCount(),
					_device.GetConnectedPlcS71500RotationAxisCount()
				);
			return synchronousCredits + positioningCredits + rotationCredits;
		}

		/// <summary>
		/// Configured and connected axes both consume credits. Example: 2 configured plus 1
		/// connected positioning axis gives 3 * 80 = 240.
		/// </summary>
		private static int CalculateCredits(int credits, int configuredAxis, int connectedAxis)
		{
			return (configuredAxis + connectedAxis) * credits;
		}
	}
}
