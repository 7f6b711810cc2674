/*
 * Main-circuit connection types for 3VA, with None as zero. Members take consecutive numbers from
 * their position, so inserting a member shifts the number of every later one.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    public enum ConnectionTypeMainCircuit3VA
    {
        None,
        BoxTerminal,
        BothSidedBoxTerminal,
        LugTerminal,
        BothSidedLugTerminal,
        WidenedRailConnection,
        BothSidedRoundConductorTerminal,
        InputSidedRoundConductorTerminal,
        ScrewConnection,
        SpringTypeTerminal,
        RingCableLugConnection,
        WithoutTerminal,
        AdditionalAccessoryRequired,
        TabTerminals,
        SolderPins,
        BusbarConnection,
        StraightThroughTransformers,

        /// <summary>
        /// The next three members name the input-side and output-side connections separately, with
        /// a voltage tap on one side.
        /// </summary>
        InputSideCableConnectionOutputSideCableConnectionWithVoltageTap,
        InputSideCableConnectionWithVoltageTapOutputSideCableConnection,
        InputSideRailFlatConnectionOutputSideCableConnectionWithVoltageTap,
        ExtendedRailConnection
    }
}
