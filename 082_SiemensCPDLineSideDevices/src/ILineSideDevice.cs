/*
 * Describes a line-side supply device as a navigable, read-only record: identity and position in a
 * series, power ratings, environmental limits, installation location, grid earthing arrangement
 * and order number. Enums give the categorical values.
 */
using Cyravex.Plugin;

namespace Siemens.CPD.LineSideDevices
{
    public interface ILineSideDevice : INavigable
    {
        string Id { get; }
        int Position { get; }
        string NameOfSeries { get; }

        IReadOnlyAccessor Accessor { get; }

        LineSideDeviceType LineSideDeviceType { get; }
        HasProtectionDeviceState HasProtectionDevices { get; }

        string Source { get; }

        double RatedPower { get; }
        double RatedCurrent { get; }
        double LineVoltage { get; }
        int Phases { get; }
        int LineFrequency { get; }
        int MaxInstallationAltitude { get; }
        int MaxAmbientTemperature { get; }

        LineSideInstallationLocation InstallationLocation { get; }
        LineSideSystemConfiguration SystemConfiguration { get; }

        string Mlfb { get; }
    }
    
    public enum LineSideDeviceType
    {
        Unknown,
        FrequencyConverter,
        LineModule
    }

    /// <summary>
    /// TN_S through IT name IEC earthing systems. The remaining values name grounded or ungrounded
    /// wye and delta supply arrangements.
    /// </summary>
    public enum LineSideSystemConfiguration
    {
        None,
        TN_S,
        TN_C,
        TT,
        IT,
        SolidlyGroundedWye,
        CornerGroundedDelta,
        UngroundedWye,
        UngroundedDelta
    }

    public enum LineSideInstallationLocation
    {
        Unknown,
        InsideCabinet,
        OutsideCabinet
    }

    /// <summary>
    /// Yes is the first member, so a default or uninitialised value of this enum reads as Yes, not
    /// Unknown.
    /// </summary>
    public enum HasProtectionDeviceState
    {
        Yes,
        No,
        Unknown
    }

    public enum LineSideElectricalStandard
    {
        None,
        IEC,
        UL508
    }
}
