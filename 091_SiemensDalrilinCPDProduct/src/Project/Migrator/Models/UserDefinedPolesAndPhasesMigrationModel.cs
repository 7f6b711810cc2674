/*
 * Migration shape holding a user-defined load's pole and phase settings in a nested model.
 */
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator.Models;

public class UserDefinedPolesAndPhasesMigrationModel
{
    public UserDefinedLoadModel UserDefinedLoad { get; set; }
    
    public class UserDefinedLoadModel
    {
        public Poles Pole { get; set; }
        public Phase Phase { get; set; }
    }
}
