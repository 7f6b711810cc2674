/*
 * Writes a boolean element's Value only when the new value differs, so assigning the current value
 * does not run the setter again.
 */
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter;

namespace Siemens.Dalrilin.Sts.AppContainer.API.Model
{
    static class Helper
    {
        internal static void SetIfChanged(CpdBooleanInputElement property, bool value)
        {
            if (property.Value != value)
                property.Value = value;
        }
    }
}
