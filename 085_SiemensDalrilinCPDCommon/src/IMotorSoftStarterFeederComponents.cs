/*
 * Gathers the parts of a motor soft starter feeder: flags for inside-delta operation and the line
 * contactor, the soft starter and its accessories as strings, the component lists for coordination
 * types 1 and 2, and the contactors.
 */
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Common
{
    public interface IMotorSoftStarterFeederComponents
    {
        bool IsSoftStarterInsideDelta { get; set; }

        bool IsLineContactorRequired { get; set; }

        bool IsLineContactorInsideDelta { get; set; }

        ISoftStarterFeederComponent SoftStarter { get; set; }

        IEnumerable<string> SoftStarterAccessories { get; set; }

        IEnumerable<ISoftStarterFeederComponent> SoftStarterFeederComponentsCoordinationType1 { get; set; }

        IEnumerable<ISoftStarterFeederComponent> SoftStarterFeederComponentsCoordinationType2 { get; set; }

        IEnumerable<ISoftStarterFeederComponent> Contactors { get; set; }
    }
}
