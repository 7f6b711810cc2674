/*
 * Pulse frequency choices; Unknown is zero, and Pulse_2kHz to Pulse_16kHz take 1 to 8 implicitly,
 * each with its display text in Description.
 */
using System.ComponentModel;

namespace Shared.Motor.DomainModel.Enums;

//prettier-ignore
public enum PulseFrequency
{
    [Description("Unknown")]
    Unknown = 0,

    [Description("2kHz")]
    Pulse_2kHz,

    [Description("4kHz")]
    Pulse_4kHz,

    [Description("6kHz")]
    Pulse_6kHz,

    [Description("8kHz")]
    Pulse_8kHz,

    [Description("10kHz")]
    Pulse_10kHz,

    [Description("12kHz")]
    Pulse_12kHz,

    [Description("14kHz")]
    Pulse_14kHz,

    [Description("16kHz")]
    Pulse_16kHz
}
