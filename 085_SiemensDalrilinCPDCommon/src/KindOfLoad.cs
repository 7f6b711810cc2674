using System.ComponentModel.DataAnnotations;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// Translated names come from the member names, so renaming a member also changes its text key.
    /// </summary>
    [TranslatedEnum]
    public enum KindOfLoad
    {
        Resistive = 0,
        Capacitive = 1,
        Inductive = 2,
        None = 3,

        /// <summary>
        /// From here on the members are utilization categories, set apart from the generic load
        /// kinds above.
        /// </summary>
        AC1 = 4,
        AC21_Resistive = 5,
        AC21_Heater = 6,
        AC3_Motors = 7,
        AC3_VFD = 8,
        AC6a_Transformer = 9,
        AC6b_Capacitor = 10,
        AC22a = 11,

        // Kinds of load by application that the single-line diagram (092) draws; added after the existing ones.
        Lighting,
        Pumping,
        Conveying,
        MixingOrStirring,
        AgitatingOrAeration,
        CompensationDevice,
        AutoTransformerUservariable,
        StarDeltaStarterUservariable
    }
}
