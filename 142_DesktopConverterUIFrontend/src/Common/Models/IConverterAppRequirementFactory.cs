/*
 * Contract for turning a backend requirements model into the three-column requirements model the
 * UI shows.
 */
using Desktop.Converter.UI.Backend.Common.Models;

namespace Desktop.Converter.UI.Frontend.Common.Models
{
    public interface IConverterAppRequirementFactory
    {
        RequirementsModelUI GetRequirementsData(BaseRequirementsModel requirementsModel);
    }
}
