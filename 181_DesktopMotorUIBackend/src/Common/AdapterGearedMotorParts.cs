using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Desktop.Motor.UI.Backend.UpdateArticles;

namespace Desktop.Motor.UI.Backend.Common
{
    /// <summary>
    /// Enumeration for marking adaptor geared motor parts
    /// </summary>
    public enum AdapterGearedMotorParts
    {
        /// <summary>
        /// None of the two
        /// </summary>
        Irrelevant,

        /// <summary>
        /// The motor for setting up adaptor geared motor
        /// </summary>
        MotorForAdapterGearedMotor,

        /// <summary>
        /// The gearbox with adaptor for setting up adaptor geared motor
        /// </summary>
        GearboxWithAdapterForAdapterGearedMotor
    }

    /// <summary>
    /// One value per motor kind. The update-article factory has a matching CreateFor method for
    /// each of them.
    /// </summary>
    public enum ControllerType { NonGearedMotor, GearedMotor, AdapterGearedMotor, LinearMotor}
}
