/*
 * Exposes read-only power socket data: its Mlfb, ratings, pole configuration, standard, and text
 * values such as color, protection and cover.
 */
using Siemens.Dalrilin.CPD.Common.Attributes;

namespace Siemens.Dalrilin.CPD.Common.CommonInterfaces;
public interface IPowerSocketProperties
{
    string Mlfb { get; }

    double RatedCurrent { get; }

    double Voltage { get; }

    Poles Pole { get; }

    PowerSocketStandard PowerSocketStandard { get; }

    string Color { get; }

    string Protection { get; }

    string Cover { get; }

    string Version { get; }
}
