namespace Shared.Common.DomainModel.Commons
{
    /// <summary>
    /// this is a workaround for getting the right parameter information for LM and CboxM. In FW75 this will be changed
    /// </summary>
    public enum MultiAxisGroupKind
    {
        //axis is alone - all axis parameters are sent to a LM / CboxM normal behaviorMultiAxis
        CoupledSingleAxis = 0,

        //axis is in a group all axis parameters are summed up and sent to the LM / CboxM
        MultiAxis = 1,

        // The names 186 gives the kinds: a coupled group, and a multi-axis group, whose axes share one DC link.
        COUPLED = CoupledSingleAxis,
        MULTI_AXIS = MultiAxis,
        DcGroup = MultiAxis,

        // A group of vector axes: 125's multi-axis migration moves only its DC links and axes into it, no control electronics or 24 V devices.
        VectorGroup = 2
    }
}
