namespace Shared.Database.Infrastructure.Entities.LinearMotor;

using Shared.Database.Infrastructure.Enums;

/// <summary>
/// Dimensions, masses and cooling data of a linear motor secondary section.
/// </summary>
public class LinearMotorSecondarySectionDb
{
    public string OrderNumber { get; set; }

    public LinearMotorSecondaryTypeDb SecondarySectionType { get; set; }

    public int CoolingProfileCount { get; set; } // pro VZ

    public double PolePitch { get; set; } // Polpitch

    public double Mass { get; set; } // Masse VZ

    /// <summary>
    /// Mass figures marked Proportional scale with length; endpiece masses are added once per end.
    /// </summary>
    public double MassCoolingProfilesProportional { get; set; } // Masse VZ Kühlprofile

    public double MassContinuousCoverProportional { get; set; } // Masse VZ kont. Abdeckung inkl. VZ Endteil

    public double MassSegmentedCoverProportional { get; set; } // Masse VZ segm. Abdeckung exkl. VZ Endteil

    public double MassEndpieceContinuousCover { get; set; } // Masse VZ Endteil kont. Abdeckung

    public double MassEndpieceParallelCooling { get; set; } // Masse VZ Endteil parall. Kühlung

    public double MassEndpieceSingleSidedCooling { get; set; } // Masse VZ Endteil einseitige Kühlung

    // Bemassung und Gewichte
    public double Length { get; set; } // Länge eines einzelnen VZ

    public double LengthEndpieceContinuousCover { get; set; } // Länge VZ Endteil kont. Abdeckung

    public double LengthEndpieceParallelCooling { get; set; } // Länge VZ Endteil paral. Kühlung

    public double? LengthEndpieceSingleSidedCooling { get; set; } // Länge VZ Endteil einseitige. Kühlung

    public double Width { get; set; } // Breite VZ ohne Kühlprofile

    public double WidthWithCoolingProfiles { get; set; } // Breite VZ inkl. Kühlprofile

    public double Heigth { get; set; } // Höhe VZ ohne Kühlprofile

    public double HeigthWithCoolingProfiles { get; set; } // Höhe VZ inkl. Kühlprofile

    // Wasserkühlung
    // Definition in Sinamics interne Datenbank (VZ)
    public double MaxDissipatedThermalOutputCoolingProfile { get; set; }

    public double PressureDropPerMeterCoolingProfile { get; set; }

    public double PressureDropCouplingPoint { get; set; }

    public double PressureDropCombiDistributer { get; set; }

    public double PressureDropCombiAdapter { get; set; }

    public double PressureDropCombiEndPiece { get; set; }

    public double FlowRateCoolingProfile { get; set; }
}
