/*
 * Base for MotorPolesSpeedsDb and MotorVoltagesConnectionsDb: a series id plus one bool for each
 * supply variant, grouped at 50 Hz, at 60 Hz and at 24 V and 48 V DC. All flags default to false,
 * so a new instance marks no supply as available.
 */
namespace Shared.Database.Infrastructure.Entities.Motor;

public class SupplySystemFlagsDb
{
    public int SeriesId { get; set; }
        
    public bool At1Ac230V50Hz { get; set; }
    public bool At3Ac230V50Hz { get; set; }
    public bool At3Ac380V50Hz { get; set; }
    public bool At3Ac400V50Hz { get; set; }
    public bool At3Ac415V50Hz { get; set; }
    public bool At3Ac480V50Hz { get; set; }
    public bool At3Ac500V50Hz { get; set; }
    public bool At3Ac690V50Hz { get; set; }
        
    public bool At1Ac240V60Hz { get; set; }
    public bool At3Ac240V60Hz { get; set; }
    public bool At3Ac380V60Hz { get; set; }
    public bool At3Ac400V60Hz { get; set; }
    public bool At3Ac440V60Hz { get; set; }
    public bool At3Ac460V60Hz { get; set; }
    public bool At3Ac480V60Hz { get; set; }
    public bool At3Ac600V60Hz { get; set; }
    public bool At3Ac690V60Hz { get; set; }
        
    public bool At24V_DC { get; set; }
    public bool At48V_DC { get; set; }
}
