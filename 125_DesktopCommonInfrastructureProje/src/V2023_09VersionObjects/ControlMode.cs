namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_09VersionObjects
{
    // In Product Portal, Offer Option "Control" value was starting from 0.
    // SS and Mobile can read the value from backend (Mendix) and convert it from 0 -> Servo, 1 -> Vector, 2 -> V_f

    // For MD Portal, since the value starts from 0, ContinentMapper from Solution Portal, cannot do the mapping.
    // As a result, it was changed to 0 = Servo, 1= Vector and 2 = v_F

    // To not break the project from Solution Portal, we changed the enum values to what was there before
    public enum ControlMode
    {
        /// <summary>
        /// These values start at 0. A stored number must be read with the enum of its own file
        /// version, because the older ControlMode uses 1 to 3.
        /// </summary>
        Servo = 0,
        Vector = 1,
        V_f = 2 
    }
}
