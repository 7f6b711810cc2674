/*
 * Holds the fixed catalogue of motion control technology type names, sorted into small groups, and
 * builds larger sets from those groups through properties that concatenate them on every access.
 * The mapping dictionaries turn each name into the property keys used for credit types and for
 * per-factor PLC and MC load values. The mapping keys are literal strings that must match the
 * group entries exactly, because lookups are ordinal string comparisons. The set returned by
 * TechnologiesForRuntimeCalculation has the same members as the keys of each PLC and MC R0, S12,
 * N2 and S23 load table, so lookups of its members in those tables succeed. AxisCountForKinematic
 * reads the axis count out of a kinematic name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Cyravex.Business.SelectionTool.Specific.MotionControl;

public partial class MotionControlTechnologyTypes
{
    #region Technology Type Collections

    /// <summary>
    /// User-defined kinematic names with two to four axes; combined with the larger group in
    /// UserDefinedKinematicTechnologyTypes and with the plain kinematics in KinematicsUpTo4D.
    /// </summary>
    public static readonly IEnumerable<string> UserDefinedKinematicTechnologyTypesUpTo4 = [
        "UserDefinedKinematic2AxisNumber",
        "UserDefinedKinematic3AxisNumber",
        "UserDefinedKinematic4AxisNumber"
    ];

    /// <summary>
    /// Holds one name; it feeds UserDefinedKinematicTechnologyTypes,
    /// KinematicTechnologyTypesMoreThan4D and KinematicsMoreThan4D.
    /// </summary>
    public static readonly IEnumerable<string> UserDefinedKinematicTechnologyTypesMoreThan4 = [
        "UserDefinedKinematic6AxisNumber"
    ];

    /// <summary>
    /// Plain kinematic names with two to four axes, the counterpart of the user-defined group
    /// above.
    /// </summary>
    public static readonly IEnumerable<string> KinematicTechnologyTypesUpTo4 = [
        "Kinematic2AxisNumber",
        "Kinematic3AxisNumber",
        "Kinematic4AxisNumber"
    ];

    /// <summary>
    /// Plain kinematic names with five and six axes; every name here and in the groups above
    /// carries its axis count as its only digits, which AxisCountForKinematic depends on.
    /// </summary>
    public static readonly IEnumerable<string> KinematicTechnologyTypesMoreThan4 = [
        "Kinematic5AxisNumber",
        "Kinematic6AxisNumber"
    ];
    
    /// <summary>
    /// Paired with RotAxisTechnologyTypes in AxisTechnologyTypes; these three names are also the
    /// exact key set of the two linear MC load tables.
    /// </summary>
    public static readonly IEnumerable<string> PosAndSyncAxisTechnologyTypes = [
        "PositionAxisNumber",
        "SynchronizationAxisNumber"
    ];

    /// <summary>
    /// Single-name group kept apart from the position and synchronization axes and concatenated
    /// after them in AxisTechnologyTypes.
    /// </summary>
    public static readonly IEnumerable<string> RotAxisTechnologyTypes = [
        "RotationAxisNumber"
    ];

    /// <summary>
    /// Cam names without the oc variant; both appear in the standard credit mapping and in every
    /// R0, S12, N2 and S23 load table.
    /// </summary>
    public static readonly IEnumerable<string> CamNonOcTechnologyTypes = [
        "CamTrackNumber",
        "OutputCam"
    ];

    /// <summary>
    /// Kept apart from the other cam names because it is excluded from
    /// TechnologiesForRuntimeCalculation and has no entry in the credit or load tables.
    /// </summary>
    public static readonly IEnumerable<string> CamOcTechnologyTypes = [
        "CamOcNumber"
    ];

    /// <summary>
    /// DriveControlledAxis appears in StandardMcTechnologyTypes but in no mapping and is removed
    /// again from TechnologiesForRuntimeCalculation; the other two names map in every standard
    /// table.
    /// </summary>
    public static readonly IEnumerable<string> MiscStandardTechnologyTypes = [
        "DriveControlledAxis",
        "ExternalEncoderNumber",
        "MeasuringInputNumber"
    ];

    /// <summary>
    /// Cam disc names map to extended credit types but have no load keys, so they are also excluded
    /// from TechnologiesForRuntimeCalculation.
    /// </summary>
    public static readonly IEnumerable<string> CamDiscTechnologyTypes = [
        "CamDisc1000PointsNumber",
        "CamDisc10000PointsNumber",
        "CamDisc600SegmentsNumber",
        "CamDisc6000SegmentsNumber"
    ];

    /// <summary>
    /// Single-name group that contributes only to ExtendedMcTechnologyTypes.
    /// </summary>
    public static readonly IEnumerable<string> MotionInterpreterTechnologyTypes = [
        "MotionInterpreter"
    ];

    /// <summary>
    /// All three names are keys in McLoadProperties only; none maps to a credit type or a PLC load
    /// key, and the whole group is removed from TechnologiesForRuntimeCalculation.
    /// </summary>
    public static readonly IEnumerable<string> FlexibleConveyanceTechnologyTypes = [
        "SuperTrakShuttlesNumber",
        "MultiCarrierSystemCarriersNumber",
        "MultiCarrierSystemSegmentsNumber"
    ];
    
    /// <summary>
    /// Subset of the group above that leaves out the segments name.
    /// </summary>
    public static readonly IEnumerable<string> FlexibleConveyanceTechnologyTypesWithAxisUse = [
        "SuperTrakShuttlesNumber",
        "MultiCarrierSystemCarriersNumber"
    ];

    /// <summary>
    /// Single-name group appended last to ExtendedMcTechnologyTypes.
    /// </summary>
    public static readonly IEnumerable<string> MiscExtendedTechnologyTypes = [
        "LeadAxisProxyNumber",
    ];

    #endregion

    #region Technology Type Mappings

    /// <summary>
    /// Covers seven of the nine standard names: DriveControlledAxis and CamOcNumber are absent, so
    /// an indexer lookup for them throws KeyNotFoundException and TryGetValue or ContainsKey is
    /// needed when iterating StandardMcTechnologyTypes.
    /// </summary>
    public static readonly IDictionary<string, string> TechnologyTypeToCreditTypeMappingsStandard
        = new Dictionary<string, string>
        {
            { "RotationAxisNumber", "MotionControlMcRessourcesSpeedAxis" },
            { "PositionAxisNumber", "MotionControlMcRessourcesPosAxis" },
            { "SynchronizationAxisNumber", "MotionControlMcRessourcesSyncAxis" },
            { "ExternalEncoderNumber", "MotionControlMcRessourcesExtEncoder" },
            { "MeasuringInputNumber", "MotionControlMcRessourcesMeasuringInput" },
            { "OutputCam", "MotionControlMcRessourcesOutputCam" },
            { "CamTrackNumber", "MotionControlMcRessourcesCamTrack" }
        };

    /// <summary>
    /// All nine kinematic names, plain and user-defined, share one credit type, so counts for them
    /// end up under the same value; the three flexible conveyance names have no entry here.
    /// </summary>
    public static readonly IDictionary<string, string> TechnologyTypeToCreditTypeMappingsExtended
        = new Dictionary<string, string>
        {
            { "CamDisc1000PointsNumber", "MotionControlExtMcRessourcesCam1K" },
            { "CamDisc10000PointsNumber", "MotionControlExtMcRessourcesCam10K" },
            { "CamDisc600SegmentsNumber", "MotionControlExtMcRessourcesCam600Seg" },
            { "CamDisc6000SegmentsNumber", "MotionControlExtMcRessourcesCam6KSeg" },
            { "Kinematic2AxisNumber", "MotionControlExtMcRessourcesKinUdKin" },
            { "Kinematic3AxisNumber", "MotionControlExtMcRessourcesKinUdKin" },
            { "Kinematic4AxisNumber", "MotionControlExtMcRessourcesKinUdKin" },
            { "Kinematic5AxisNumber", "MotionControlExtMcRessourcesKinUdKin" },
            { "Kinematic6AxisNumber", "MotionControlExtMcRessourcesKinUdKin" },
            { "UserDefinedKinematic2AxisNumber", "MotionControlExtMcRessourcesKinUdKin" },
            { "UserDefinedKinematic3AxisNumber", "MotionControlExtMcRessourcesKinUdKin" },
            { "UserDefinedKinematic4AxisNumber", "MotionControlExtMcRessourcesKinUdKin" },
            { "UserDefinedKinematic6AxisNumber", "MotionControlExtMcRessourcesKinUdKin" },
            { "MotionInterpreter", "MotionControlExtMcRessourcesInterpreter" },
            { "LeadAxisProxyNumber", "MotionControlExtMcRessourcesLeadingAxisProxy" }
        };

    /// <summary>
    /// Has one key for each of the 18 names in TechnologiesForRuntimeCalculation and no key for the
    /// other names.
    /// </summary>
    public static readonly IDictionary<string, string> PlcLoadProperties = new Dictionary<string, string>
    {
        { "RotationAxisNumber", "MotionControlPlcLoadR0SpeedAxis" },
        { "PositionAxisNumber", "MotionControlPlcLoadR0PosAxis" },
        { "SynchronizationAxisNumber", "MotionControlPlcLoadR0SyncAxis" },
        { "ExternalEncoderNumber", "MotionControlPlcLoadR0ExtEncoder" },
        { "MeasuringInputNumber", "MotionControlPlcLoadR0MeasuringInput" },
        { "OutputCam", "MotionControlPlcLoadR0OutputCam" },
        { "CamTrackNumber", "MotionControlPlcLoadR0CamTrack" },
        { "Kinematic2AxisNumber", "MotionControlPlcLoadR0Kin2D" },
        { "Kinematic3AxisNumber", "MotionControlPlcLoadR0Kin3D" },
        { "Kinematic4AxisNumber", "MotionControlPlcLoadR0Kin4D" },
        { "Kinematic5AxisNumber", "MotionControlPlcLoadR0Kin5D" },
        { "Kinematic6AxisNumber", "MotionControlPlcLoadR0Kin6D" },
        { "UserDefinedKinematic2AxisNumber", "MotionControlPlcLoadR0UdKin2D" },
        { "UserDefinedKinematic3AxisNumber", "MotionControlPlcLoadR0UdKin3D" },
        { "UserDefinedKinematic4AxisNumber", "MotionControlPlcLoadR0UdKin4D" },
        { "UserDefinedKinematic6AxisNumber", "MotionControlPlcLoadR0UdKin6D" },
        { "MotionInterpreter", "MotionControlPlcLoadR0Interpreter" },
        { "LeadAxisProxyNumber", "MotionControlPlcLoadR0LeadingAxisProxy" }
    };

    /// <summary>
    /// Same 18 keys as the PLC table plus the three flexible conveyance names, giving 21 entries,
    /// so it is the only load table that covers those three.
    /// </summary>
    public static readonly IDictionary<string, string> McLoadProperties =
        new Dictionary<string, string>
        {
            { "RotationAxisNumber", "MotionControlMcLoadR0SpeedAxis" },
            { "PositionAxisNumber", "MotionControlMcLoadR0PosAxis" },
            { "SynchronizationAxisNumber", "MotionControlMcLoadR0SyncAxis" },
            { "ExternalEncoderNumber", "MotionControlMcLoadR0ExtEncoder" },
            { "MeasuringInputNumber", "MotionControlMcLoadR0MeasuringInput" },
            { "OutputCam", "MotionControlMcLoadR0OutputCam" },
            { "CamTrackNumber", "MotionControlMcLoadR0CamTrack" },
            { "Kinematic2AxisNumber", "MotionControlMcLoadR0Kin2D" },
            { "Kinematic3AxisNumber", "MotionControlMcLoadR0Kin3D" },
            { "Kinematic4AxisNumber", "MotionControlMcLoadR0Kin4D" },
            { "Kinematic5AxisNumber", "MotionControlMcLoadR0Kin5D" },
            { "Kinematic6AxisNumber", "MotionControlMcLoadR0Kin6D" },
            { "UserDefinedKinematic2AxisNumber", "MotionControlMcLoadR0UdKin2D" },
            { "UserDefinedKinematic3AxisNumber", "MotionControlMcLoadR0UdKin3D" },
            { "UserDefinedKinematic4AxisNumber", "MotionControlMcLoadR0UdKin4D" },
            { "UserDefinedKinematic6AxisNumber", "MotionControlMcLoadR0UdKin6D" },
            { "MotionInterpreter", "MotionControlMcLoadR0Interpreter" },
            { "LeadAxisProxyNumber", "MotionControlMcLoadR0LeadingAxisProxy" },
            { "SuperTrakShuttlesNumber", "MotionControlMcLoadFcsShuttle" },
            { "MultiCarrierSystemCarriersNumber", "MotionControlMcLoadFcsCarrier" },
            { "MultiCarrierSystemSegmentsNumber", "MotionControlMcLoadFcsSegment" }
        };

    /// <summary>
    /// Uses the same 18 keys as PlcLoadProperties; each value differs from the R0 key only in the
    /// S12 segment.
    /// </summary>
    public static readonly IDictionary<string, string> LoadS12FactorPlcPropertyKeys = new Dictionary<string, string>
    {
        { "RotationAxisNumber", "MotionControlPlcLoadS12SpeedAxis" },
        { "PositionAxisNumber", "MotionControlPlcLoadS12PosAxis" },
        { "SynchronizationAxisNumber", "MotionControlPlcLoadS12SyncAxis" },
        { "ExternalEncoderNumber", "MotionControlPlcLoadS12ExtEncoder" },
        { "MeasuringInputNumber", "MotionControlPlcLoadS12MeasuringInput" },
        { "OutputCam", "MotionControlPlcLoadS12OutputCam" },
        { "CamTrackNumber", "MotionControlPlcLoadS12CamTrack" },
        { "Kinematic2AxisNumber", "MotionControlPlcLoadS12Kin2D" },
        { "Kinematic3AxisNumber", "MotionControlPlcLoadS12Kin3D" },
        { "Kinematic4AxisNumber", "MotionControlPlcLoadS12Kin4D" },
        { "Kinematic5AxisNumber", "MotionControlPlcLoadS12Kin5D" },
        { "Kinematic6AxisNumber", "MotionControlPlcLoadS12Kin6D" },
        { "UserDefinedKinematic2AxisNumber", "MotionControlPlcLoadS12UdKin2D" },
        { "UserDefinedKinematic3AxisNumber", "MotionControlPlcLoadS12UdKin3D" },
        { "UserDefinedKinematic4AxisNumber", "MotionControlPlcLoadS12UdKin4D" },
        { "UserDefinedKinematic6AxisNumber", "MotionControlPlcLoadS12UdKin6D" },
        { "MotionInterpreter", "MotionControlPlcLoadS12Interpreter" },
        { "LeadAxisProxyNumber", "MotionControlPlcLoadS12LeadingAxisProxy" }
    };

    /// <summary>
    /// MC counterpart of the S12 PLC table with the same 18 keys.
    /// </summary>
    public static readonly IDictionary<string, string> LoadS12FactorMcPropertyKeys = new Dictionary<string, string>
    {
        { "RotationAxisNumber", "MotionControlMcLoadS12SpeedAxis" },
        { "PositionAxisNumber", "MotionControlMcLoadS12PosAxis" },
        { "SynchronizationAxisNumber", "MotionControlMcLoadS12SyncAxis" },
        { "ExternalEncoderNumber", "MotionControlMcLoadS12ExtEncoder" },
        { "MeasuringInputNumber", "MotionControlMcLoadS12MeasuringInput" },
        { "OutputCam", "MotionControlMcLoadS12OutputCam" },
        { "CamTrackNumber", "MotionControlMcLoadS12CamTrack" },
        { "Kinematic2AxisNumber", "MotionControlMcLoadS12Kin2D" },
        { "Kinematic3AxisNumber", "MotionControlMcLoadS12Kin3D" },
        { "Kinematic4AxisNumber", "MotionControlMcLoadS12Kin4D" },
        { "Kinematic5AxisNumber", "MotionControlMcLoadS12Kin5D" },
        { "Kinematic6AxisNumber", "MotionControlMcLoadS12Kin6D" },
        { "UserDefinedKinematic2AxisNumber", "MotionControlMcLoadS12UdKin2D" },
        { "UserDefinedKinematic3AxisNumber", "MotionControlMcLoadS12UdKin3D" },
        { "UserDefinedKinematic4AxisNumber", "MotionControlMcLoadS12UdKin4D" },
        { "UserDefinedKinematic6AxisNumber", "MotionControlMcLoadS12UdKin6D" },
        { "MotionInterpreter", "MotionControlMcLoadS12Interpreter" },
        { "LeadAxisProxyNumber", "MotionControlMcLoadS12LeadingAxisProxy" }
    };

    /// <summary>
    /// Same 18 keys as the R0 and S12 tables, with N2 in place of the factor segment.
    /// </summary>
    public static readonly IDictionary<string, string> LoadN2FactorPlcPropertyKeys = new Dictionary<string, string>
    {
        { "RotationAxisNumber", "MotionControlPlcLoadN2SpeedAxis" },
        { "PositionAxisNumber", "MotionControlPlcLoadN2PosAxis" },
        { "SynchronizationAxisNumber", "MotionControlPlcLoadN2SyncAxis" },
        { "ExternalEncoderNumber", "MotionControlPlcLoadN2ExtEncoder" },
        { "MeasuringInputNumber", "MotionControlPlcLoadN2MeasuringInput" },
        { "OutputCam", "MotionControlPlcLoadN2OutputCam" },
        { "CamTrackNumber", "MotionControlPlcLoadN2CamTrack" },
        { "Kinematic2AxisNumber", "MotionControlPlcLoadN2Kin2D" },
        { "Kinematic3AxisNumber", "MotionControlPlcLoadN2Kin3D" },
        { "Kinematic4AxisNumber", "MotionControlPlcLoadN2Kin4D" },
        { "Kinematic5AxisNumber", "MotionControlPlcLoadN2Kin5D" },
        { "Kinematic6AxisNumber", "MotionControlPlcLoadN2Kin6D" },
        { "UserDefinedKinematic2AxisNumber", "MotionControlPlcLoadN2UdKin2D" },
        { "UserDefinedKinematic3AxisNumber", "MotionControlPlcLoadN2UdKin3D" },
        { "UserDefinedKinematic4AxisNumber", "MotionControlPlcLoadN2UdKin4D" },
        { "UserDefinedKinematic6AxisNumber", "MotionControlPlcLoadN2UdKin6D" },
        { "MotionInterpreter", "MotionControlPlcLoadN2Interpreter" },
        { "LeadAxisProxyNumber", "MotionControlPlcLoadN2LeadingAxisProxy" }
    };

    /// <summary>
    /// MC counterpart of the N2 PLC table with the same 18 keys.
    /// </summary>
    public static readonly IDictionary<string, string> LoadN2FactorMcPropertyKeys = new Dictionary<string, string>
    {
        { "RotationAxisNumber", "MotionControlMcLoadN2SpeedAxis" },
        { "PositionAxisNumber", "MotionControlMcLoadN2PosAxis" },
        { "SynchronizationAxisNumber", "MotionControlMcLoadN2SyncAxis" },
        { "ExternalEncoderNumber", "MotionControlMcLoadN2ExtEncoder" },
        { "MeasuringInputNumber", "MotionControlMcLoadN2MeasuringInput" },
        { "OutputCam", "MotionControlMcLoadN2OutputCam" },
        { "CamTrackNumber", "MotionControlMcLoadN2CamTrack" },
        { "Kinematic2AxisNumber", "MotionControlMcLoadN2Kin2D" },
        { "Kinematic3AxisNumber", "MotionControlMcLoadN2Kin3D" },
        { "Kinematic4AxisNumber", "MotionControlMcLoadN2Kin4D" },
        { "Kinematic5AxisNumber", "MotionControlMcLoadN2Kin5D" },
        { "Kinematic6AxisNumber", "MotionControlMcLoadN2Kin6D" },
        { "UserDefinedKinematic2AxisNumber", "MotionControlMcLoadN2UdKin2D" },
        { "UserDefinedKinematic3AxisNumber", "MotionControlMcLoadN2UdKin3D" },
        { "UserDefinedKinematic4AxisNumber", "MotionControlMcLoadN2UdKin4D" },
        { "UserDefinedKinematic6AxisNumber", "MotionControlMcLoadN2UdKin6D" },
        { "MotionInterpreter", "MotionControlMcLoadN2Interpreter" },
        { "LeadAxisProxyNumber", "MotionControlMcLoadN2LeadingAxisProxy" }
    };

    /// <summary>
    /// Same 18 keys again, with S23 as the factor segment.
    /// </summary>
    public static readonly IDictionary<string, string> LoadS23FactorPlcPropertyKeys = new Dictionary<string, string>
    {
        { "RotationAxisNumber", "MotionControlPlcLoadS23SpeedAxis" },
        { "PositionAxisNumber", "MotionControlPlcLoadS23PosAxis" },
        { "SynchronizationAxisNumber", "MotionControlPlcLoadS23SyncAxis" },
        { "ExternalEncoderNumber", "MotionControlPlcLoadS23ExtEncoder" },
        { "MeasuringInputNumber", "MotionControlPlcLoadS23MeasuringInput" },
        { "OutputCam", "MotionControlPlcLoadS23OutputCam" },
        { "CamTrackNumber", "MotionControlPlcLoadS23CamTrack" },
        { "Kinematic2AxisNumber", "MotionControlPlcLoadS23Kin2D" },
        { "Kinematic3AxisNumber", "MotionControlPlcLoadS23Kin3D" },
        { "Kinematic4AxisNumber", "MotionControlPlcLoadS23Kin4D" },
        { "Kinematic5AxisNumber", "MotionControlPlcLoadS23Kin5D" },
        { "Kinematic6AxisNumber", "MotionControlPlcLoadS23Kin6D" },
        { "UserDefinedKinematic2AxisNumber", "MotionControlPlcLoadS23UdKin2D" },
        { "UserDefinedKinematic3AxisNumber", "MotionControlPlcLoadS23UdKin3D" },
        { "UserDefinedKinematic4AxisNumber", "MotionControlPlcLoadS23UdKin4D" },
        { "UserDefinedKinematic6AxisNumber", "MotionControlPlcLoadS23UdKin6D" },
        { "MotionInterpreter", "MotionControlPlcLoadS23Interpreter" },
        { "LeadAxisProxyNumber", "MotionControlPlcLoadS23LeadingAxisProxy" }
    };

    /// <summary>
    /// MC counterpart of the S23 PLC table with the same 18 keys.
    /// </summary>
    public static readonly IDictionary<string, string> LoadS23FactorMcPropertyKeys = new Dictionary<string, string>
    {
        { "RotationAxisNumber", "MotionControlMcLoadS23SpeedAxis" },
        { "PositionAxisNumber", "MotionControlMcLoadS23PosAxis" },
        { "SynchronizationAxisNumber", "MotionControlMcLoadS23SyncAxis" },
        { "ExternalEncoderNumber", "MotionControlMcLoadS23ExtEncoder" },
        { "MeasuringInputNumber", "MotionControlMcLoadS23MeasuringInput" },
        { "OutputCam", "MotionControlMcLoadS23OutputCam" },
        { "CamTrackNumber", "MotionControlMcLoadS23CamTrack" },
        { "Kinematic2AxisNumber", "MotionControlMcLoadS23Kin2D" },
        { "Kinematic3AxisNumber", "MotionControlMcLoadS23Kin3D" },
        { "Kinematic4AxisNumber", "MotionControlMcLoadS23Kin4D" },
        { "Kinematic5AxisNumber", "MotionControlMcLoadS23Kin5D" },
        { "Kinematic6AxisNumber", "MotionControlMcLoadS23Kin6D" },
        { "UserDefinedKinematic2AxisNumber", "MotionControlMcLoadS23UdKin2D" },
        { "UserDefinedKinematic3AxisNumber", "MotionControlMcLoadS23UdKin3D" },
        { "UserDefinedKinematic4AxisNumber", "MotionControlMcLoadS23UdKin4D" },
        { "UserDefinedKinematic6AxisNumber", "MotionControlMcLoadS23UdKin6D" },
        { "MotionInterpreter", "MotionControlMcLoadS23Interpreter" },
        { "LeadAxisProxyNumber", "MotionControlMcLoadS23LeadingAxisProxy" }
    };

    /// <summary>
    /// Only the three axis names are keys, the same members as AxisTechnologyTypes, so lookups for
    /// any other name fail.
    /// </summary>
    public static readonly IDictionary<string, string> LoadLinR0FactorMcProperties = new Dictionary<string, string>
    {
        { "RotationAxisNumber", "MotionControlMcLoadLinR0SpeedAxis" },
        { "PositionAxisNumber", "MotionControlMcLoadLinR0PosAxis" },
        { "SynchronizationAxisNumber", "MotionControlMcLoadLinR0SyncAxis" }
    };

    /// <summary>
    /// Same three axis keys as the LinR0 table, with LinS in place of LinR0 in each value.
    /// </summary>
    public static readonly IDictionary<string, string> LoadLinSFactorMcProperties = new Dictionary<string, string>
    {
        { "RotationAxisNumber", "MotionControlMcLoadLinSSpeedAxis" },
        { "PositionAxisNumber", "MotionControlMcLoadLinSPosAxis" },
        { "SynchronizationAxisNumber", "MotionControlMcLoadLinSSyncAxis" }
    };
    
    #endregion
    
    /// <summary>
    /// Each access builds a new lazy Concat over the two groups; the order is position,
    /// synchronization, then rotation.
    /// </summary>
    public static IEnumerable<string> AxisTechnologyTypes
        => PosAndSyncAxisTechnologyTypes.Concat(RotAxisTechnologyTypes);
    
    /// <summary>
    /// Yields CamTrackNumber, OutputCam and then CamOcNumber.
    /// </summary>
    public static IEnumerable<string> CamTechnologyTypes
        => CamNonOcTechnologyTypes.Concat(CamOcTechnologyTypes);

    /// <summary>
    /// Yields the two-, three- and four-axis user-defined names followed by the six-axis one.
    /// </summary>
    public static IEnumerable<string> UserDefinedKinematicTechnologyTypes
        => UserDefinedKinematicTechnologyTypesUpTo4
            .Concat(UserDefinedKinematicTechnologyTypesMoreThan4);
    
    /// <summary>
    /// Yields the plain kinematic names in ascending axis order, two to six.
    /// </summary>
    public static IEnumerable<string> KinematicTechnologyTypes
        => KinematicTechnologyTypesUpTo4
            .Concat(KinematicTechnologyTypesMoreThan4);

    /// <summary>
    /// Holds the same three names as KinematicsMoreThan4D but with the plain ones first:
    /// Kinematic5, Kinematic6, then UserDefinedKinematic6.
    /// </summary>
    public static IEnumerable<string> KinematicTechnologyTypesMoreThan4D
        => KinematicTechnologyTypesMoreThan4
            .Concat(UserDefinedKinematicTechnologyTypesMoreThan4);

    /// <summary>
    /// User-defined names come before plain ones, nine names in all; Concat keeps duplicates, but
    /// the groups share no name.
    /// </summary>
    public static IEnumerable<string> AllKinematicTypes
        => UserDefinedKinematicTechnologyTypes
            .Concat(KinematicTechnologyTypes);
    
    /// <summary>
    /// Six names: the three user-defined ones, then the three plain ones.
    /// </summary>
    public static IEnumerable<string> KinematicsUpTo4D
        => UserDefinedKinematicTechnologyTypesUpTo4
            .Concat(KinematicTechnologyTypesUpTo4);

    /// <summary>
    /// Same members as KinematicTechnologyTypesMoreThan4D in the opposite group order, so only
    /// order-sensitive callers see a difference.
    /// </summary>
    public static IEnumerable<string> KinematicsMoreThan4D
        => UserDefinedKinematicTechnologyTypesMoreThan4
            .Concat(KinematicTechnologyTypesMoreThan4);
    
    /// <summary>
    /// Nine names in this order: DriveControlledAxis, ExternalEncoderNumber, MeasuringInputNumber,
    /// the three axes, then the three cams.
    /// </summary>
    public static IEnumerable<string> StandardMcTechnologyTypes
        => MiscStandardTechnologyTypes
            .Concat(AxisTechnologyTypes)
            .Concat(CamTechnologyTypes);
    
    /// <summary>
    /// Eighteen names: four cam discs, four user-defined and five plain kinematics, the
    /// interpreter, three flexible conveyance names and the lead axis proxy.
    /// </summary>
    public static IEnumerable<string> ExtendedMcTechnologyTypes
        => CamDiscTechnologyTypes
            .Concat(UserDefinedKinematicTechnologyTypes)
            .Concat(KinematicTechnologyTypes)
            .Concat(MotionInterpreterTechnologyTypes)
            .Concat(FlexibleConveyanceTechnologyTypes)
            .Concat(MiscExtendedTechnologyTypes);
    
    /// <summary>
    /// Concatenates the 9 standard and 18 extended names into 27, in that order, with no name
    /// repeated.
    /// </summary>
    public static IEnumerable<string> AllTechnologyTypes
        => StandardMcTechnologyTypes
            .Concat(ExtendedMcTechnologyTypes);

    /// <summary>
    /// Except removes the nine listed names and also returns each remaining name only once, keeping
    /// first-seen order. Worked through, 27 minus 3 flexible conveyance, 1 cam oc, 4 cam disc and
    /// DriveControlledAxis leaves 18 names, exactly the key set of each PLC and MC R0, S12, N2 and
    /// S23 table.
    /// </summary>
    public static IEnumerable<string> TechnologiesForRuntimeCalculation
        => AllTechnologyTypes.Except(FlexibleConveyanceTechnologyTypes.Concat(CamOcTechnologyTypes).Concat(CamDiscTechnologyTypes).Concat(["DriveControlledAxis"]));

    
    #region Helper Methods

    /// <summary>
    /// Returns the first run of digits in the name as an unsigned number, so "Kinematic5AxisNumber"
    /// gives 5 and "UserDefinedKinematic3AxisNumber" gives 3. A name without digits yields an empty
    /// match and uint.Parse throws FormatException, and a cam disc name such as
    /// "CamDisc1000PointsNumber" would give 1000, so callers should pass only kinematic names.
    /// </summary>
    public static uint AxisCountForKinematic(string technologyType)
        => uint.Parse(KinematicAxisCountRegex().Match(technologyType).Value);

    /// <summary>
    /// Matches one or more consecutive digits; the GeneratedRegex attribute supplies this partial
    /// method's body, which is why the class is declared partial.
    /// </summary>
    [GeneratedRegex(@"\d+")]
    private static partial Regex KinematicAxisCountRegex();

    #endregion
}
