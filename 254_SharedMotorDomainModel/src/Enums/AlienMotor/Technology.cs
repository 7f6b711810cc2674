namespace Shared.Motor.DomainModel.Enums.AlienMotor
{
    public enum Technology
    {
        /// <summary>
        /// UNKNOWN is 0, the default for an unset or missing value.
        /// </summary>
        UNKNOWN,
        RotaryAsynchronous,
        RotarySynchronous,
        LinearSynchronous,

        // The name 180's alien motor gives the linear technology.
        PmsmlinHighSpeed = LinearSynchronous
    }
}
