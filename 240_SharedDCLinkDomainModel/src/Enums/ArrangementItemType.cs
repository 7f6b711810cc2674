namespace Shared.DCLink.DomainModel.Enums
{
    /// <summary>
    /// Unknown is the default value; the other members are the component kinds placed in an
    /// arrangement.
    /// </summary>
    public enum ArrangementItemType
    {
        Unknown,
        FrequencyConverter,
        MotorModule,
        LineModule,
        Clearance,
        Splitter,
        BrakingModule,
        ActiveInterfaceModule,
        BasicLineFilter,
        ControlSupplyModule,
        CapacitorModule,

        /// <summary>A measuring device in the arrangement; it opens a new 24 V consumer group.</summary>
        MeasuringDevice
    }
}
