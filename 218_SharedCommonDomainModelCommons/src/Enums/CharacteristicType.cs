/*
 * Lists load characteristic shapes: linear, square, constant torque, constant power, or load
 * points only.
 */
namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Characteristic types.
    /// </summary>
    public enum CharacteristicType
    {
        LinearTorque,
        SquareTorque,
        ConstantTorque,
        ConstantPower,
        OnlyLoadPoints
    }
}
