namespace Shared.Motor.DomainModel;

/// <summary>
/// Marks a motor record (base type, product data, geared motor or drive system) that a motor
/// list can hold and that the list sorters (IMotorListSort) order by their own element type.
/// </summary>
public interface IMotorListSortable
{
}
