/*
 * Translates between setting names and AxisType values in both directions. Several kinematic types
 * accept two names, a plain one and a user-defined one, so the mapping is not one-to-one. For
 * every type that has a key, GetAxisType(GetDevicePropertyKey(t)) returns t again. Names must
 * match exactly, case included. Unknown names and axis types without a key throw
 * ArgumentException.
 */
using System;
using Cyravex.Plugin.MotionControl;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    public static class AxisTypes
    {
        /// <summary>
        /// Any name not listed, including null or a name that differs only in case, reaches the
        /// default branch and throws an ArgumentException without a message.
        /// </summary>
        public static AxisType GetAxisType(string settingName)
        {
            switch (settingName)
            {
                case "RotationAxisNumber":
                    return AxisType.RotationAxis;

                case "PositionAxisNumber":
                    return AxisType.PositionAxis;

                case "SynchronizationAxisNumber":
                    return AxisType.SynchronizingAxisAxis;

                // The names and enum members differ in wording, e.g. "CamDisc1000PointsNumber"
                // gives CamDisc1000AxesAxis; GetDevicePropertyKey reverses this exactly.
                case "CamDisc1000PointsNumber":
                    return AxisType.CamDisc1000AxesAxis;

                case "CamDisc10000PointsNumber":
                    return AxisType.CamDisc10000AxesAxis;

                case "CamDisc600SegmentsNumber":
                    return AxisType.CamDisc600SegmentsAxis;

                case "CamDisc6000SegmentsNumber":
                    return AxisType.CamDisc6000SegmentsAxis;

                case "ExternalEncoderNumber":
                    return AxisType.ExternalEncoderAxis;

                case "MeasuringInputNumber":
                    return AxisType.MeasuringInputAxis;

                // Unlike most entries, this name has no Number suffix; the same is true of the Nc,
                // DriveControlledAxis and MotionInterpreter names below.
                case "OutputCam":
                    return AxisType.OutputCamAxisAxis;

                case "CamTrackNumber":
                    return AxisType.CamTrackAxis;

                case "CamOcNumber":
                    return AxisType.CamOcAxis;

                // Both names give the same type, but the reverse lookup returns only the plain
                // name, so a user-defined name does not survive a round trip. Kinematic5 has no
                // user-defined name.
                case "Kinematic2AxisNumber":
                case "UserDefinedKinematic2AxisNumber":
                    return AxisType.Kinematic2Axis;

                case "Kinematic3AxisNumber":
                case "UserDefinedKinematic3AxisNumber":
                    return AxisType.Kinematic3Axis;

                case "Kinematic4AxisNumber":
                case "UserDefinedKinematic4AxisNumber":
                    return AxisType.Kinematic4Axis;

                case "Kinematic5AxisNumber":
                    return AxisType.Kinematic5Axis;

                case "Kinematic6AxisNumber":
                case "UserDefinedKinematic6AxisNumber":
                    return AxisType.Kinematic6Axis;

                case "LeadAxisProxyNumber":
                    return AxisType.LeadAxisProxyAxis;

                case "FeedAxisNumber":
                    return AxisType.FeedAxis;

                case "ExternalPlcAuxiliaryAxisNumber":
                    return AxisType.ExternalPlcAuxiliaryAxis;

                case "MainAxisNumber":
                    return AxisType.MainAxisAxis;

                case "NcAuxiliarySpindle":
                    return AxisType.NcAuxiliarySpindleAxis;

                case "NcPositionAxis":
                    return AxisType.NcPositionAxisAxis;

                case "NcSpindle":
                    return AxisType.NcSpindleAxis;

                case "DriveControlledAxis":
                    return AxisType.DriveControlledAxisAxis;

                case "MotionInterpreter":
                    return AxisType.MotionInterpreterAxis;

                case "SuperTrakShuttlesNumber":
                    return AxisType.SuperTrakShuttlesNumberAxis;

                case "MultiCarrierSystemCarriersNumber":
                    return AxisType.MultiCarrierSystemCarriersNumberAxis;

                case "MultiCarrierSystemSegmentsNumber":
                    return AxisType.MultiCarrierSystemSegmentsNumberAxis;

                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Inverse of GetAxisType for the listed types. For example, Kinematic3Axis gives
        /// "Kinematic3AxisNumber" even when it was read from "UserDefinedKinematic3AxisNumber". Any
        /// other value throws an ArgumentException that names it.
        /// </summary>
        public static string GetDevicePropertyKey(AxisType axisType)
        {
            switch (axisType)
            {
                case AxisType.RotationAxis:
                    return "RotationAxisNumber";

                case AxisType.PositionAxis:
                    return "PositionAxisNumber";

                case AxisType.SynchronizingAxisAxis:
                    return "SynchronizationAxisNumber";

                case AxisType.CamDisc1000AxesAxis:
                    return "CamDisc1000PointsNumber";

                case AxisType.CamDisc10000AxesAxis:
                    return "CamDisc10000PointsNumber";

                case AxisType.CamDisc600SegmentsAxis:
                    return "CamDisc600SegmentsNumber";

                case AxisType.CamDisc6000SegmentsAxis:
                    return "CamDisc6000SegmentsNumber";

                case AxisType.Kinematic2Axis:
                    return "Kinematic2AxisNumber";

                case AxisType.Kinematic3Axis:
                    return "Kinematic3AxisNumber";

                case AxisType.Kinematic4Axis:
                    return "Kinematic4AxisNumber";

                case AxisType.Kinematic5Axis:
                    return "Kinematic5AxisNumber";

                case AxisType.Kinematic6Axis:
                    return "Kinematic6AxisNumber";

                case AxisType.ExternalEncoderAxis:
                    return "ExternalEncoderNumber";

                case AxisType.MeasuringInputAxis:
                    return "MeasuringInputNumber";

                case AxisType.OutputCamAxisAxis:
                    return "OutputCam";

                case AxisType.CamTrackAxis:
                    return "CamTrackNumber";

                case AxisType.CamOcAxis:
                    return "CamOcNumber";

                case AxisType.MainAxisAxis:
                    return "MainAxisNumber";

                case AxisType.ExternalPlcAuxiliaryAxis:
                    return "ExternalPlcAuxiliaryAxisNumber";

                case AxisType.FeedAxis:
                    return "FeedAxisNumber";

                case AxisType.LeadAxisProxyAxis:
                    return "LeadAxisProxyNumber";

                case AxisType.NcAuxiliarySpindleAxis:
                    return "NcAuxiliarySpindle";

                case AxisType.NcPositionAxisAxis:
                    return "NcPositionAxis";

                case AxisType.NcSpindleAxis:
                    return "NcSpindle";

                case AxisType.DriveControlledAxisAxis:
                    return "DriveControlledAxis";

                case AxisType.MotionInterpreterAxis:
                    return "MotionInterpreter";

                case AxisType.SuperTrakShuttlesNumberAxis:
                    return "SuperTrakShuttlesNumber";

                case AxisType.MultiCarrierSystemCarriersNumberAxis:
                    return "MultiCarrierSystemCarriersNumber";

                case AxisType.MultiCarrierSystemSegmentsNumberAxis:
                    return "MultiCarrierSystemSegmentsNumber";

                default:
                    throw new ArgumentException($"{axisType} has no device property information.");
            }
        }
    }
}
