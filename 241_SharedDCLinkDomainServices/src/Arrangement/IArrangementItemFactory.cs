using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainServices.Helpers;

namespace Shared.DCLink.DomainServices.Arrangement;

/// <summary>
/// Interface for factory to create arrangement items.
/// Provides a method to create a arrangement item out of a <see cref="ArrangementItemInput"/> and <see cref="DataForDcLink"/>.
/// </summary>
public interface IArrangementItemFactory
{
    /// <summary>
    /// Creates a arrangement item out of an <see cref="ArrangementItemInput"/> and <see cref="DataForDcLink"/>
    /// </summary>
    /// <param name="input">user input data</param>
    /// <param name="dataForDcLink">database driven data</param>
    /// <returns>A collection of arrangement items</returns>
    IEnumerable<ArrangementItem> CreateArrangementItem(ArrangementItemInput input, DataForDcLink dataForDcLink);
}
