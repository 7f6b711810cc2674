using Shared.Common.DomainModel;
using Shared.Load.DomainModel.LoadCharacteristic.DomainObjects;

namespace Shared.Load.DomainServices.Interfaces;

/// <inheritdoc cref="ICloneable{T}"/>
public interface ILoadCharacteristicCalculator :
    ICloneable<ILoadCharacteristicCalculator>
{
    /// <summary>
    /// A new <see cref="LoadCharacteristicData"/> is generated and returned and updated in the DB.
    /// </summary>
    /// <returns>A new <see cref="LoadCharacteristicData"/>  object. Null if <see cref="LoadCharacteristicData.LoadTypes"/> is undefined.</returns>
    LoadCharacteristicData Calculate();
}
