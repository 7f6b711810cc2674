using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Motor;

/// <summary>
/// One point of a motor characteristic map that gives the current at a given speed and torque.
/// </summary>
public class CharacteristicMapCurrentDb
{
    public int Id { get; set; }

    public string OrderNumber { get; set; }

    public string ShortOptions { get; set; }

    public int Frequency { get; set; } // Nominal frequency of the torque-speed curve

    public ConnectionTypeDb Connection { get; set; } // Type of connection of current variables

    public double Voltage { get; set; } // Motor voltage, drew for the torque-speed curve

    public double Speed { get; set; } // Motor speed as a result from the Speed control

    public double Torque { get; set; } // Motor torque as a result from the Speed control

    /// <summary>
    /// Null makes the point valid for any converter series.
    /// </summary>
    public int? FreqConvSeriesId { get; set; }  // FreqConv.-Id for that the curve should be valid

    public double Current { get; set; } // Current describes the inrush current for conversion against the Schneider Electric converter ATV61
}
