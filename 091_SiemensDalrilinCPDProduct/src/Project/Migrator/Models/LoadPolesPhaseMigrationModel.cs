/*
 * Migration data shape that holds the pole and phase settings of power supplies, user-defined
 * loads and power sockets, plus the selected power socket properties.
 */
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator.Models;

public class LoadPolesPhaseMigrationModel
{
    public PowerSupplyModel PowerSupply { get; set; }
    public UserDefinedLoadModel UserDefinedLoad { get; set; }
    public PowerSocketLoadModel PowerSocket { get; set; }
    
    public PowerSocketProperties SelectedPowerSocketProperties { get; set; }
    
    /// <summary>
    /// Each nested model carries only the pole or phase fields that apply to its load kind.
    /// </summary>
    public class PowerSupplyModel
    {
        public Poles SelectedPhaseConnection { get; set; }
    }
    
    public class UserDefinedLoadModel
    {
        public Poles Pole { get; set; }
        public Phase Phase { get; set; }
    }
    
    public class PowerSocketLoadModel
    {
        public Phase Phase { get; set; }
    }
}
