/*
 * Names the load-group circuit breaker types, translated: Iec3RV20, or None.
 */
using System.ComponentModel.DataAnnotations;

namespace Siemens.Dalrilin.CPD.Common
{
    [TranslatedEnum]
    public enum LoadGroupCbType
    {
        None,
        Iec3RV20
    }
}
