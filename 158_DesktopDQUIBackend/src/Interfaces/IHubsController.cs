using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;

namespace Desktop.DQ.UI.Backend.Interfaces;

/// <summary>
/// Controller for retrieving and managing hubs.
/// </summary>
public interface IHubsController : IController
{
    /// <summary>
    /// Gets all <see cref="DriveCliqHub"/>.
    /// </summary>
    IReadOnlyList<DriveCliqHub> Hubs { get; }

    /// <summary>
    /// Creates and adds a new <see cref="DriveCliqHub"/>.
    /// </summary>
    void AddNewDriveCliqHub();

    /// <summary>
    /// Updates an <see cref="DriveCliqHub"/> with the given id.
    /// </summary>
    /// <param name="id">Id of the <see cref="DriveCliqHub"/> to be updated.</param>
    /// <param name="name">New name of the component</param>
    /// <param name="type">New type of the component</param>
    /// <param name="comment">New comment of the component</param>
    void UpdateHub(string id, string name, DriveCliqHubType type, string comment);

    /// <summary>
    /// Deletes an <see cref="DriveCliqHub"/> with the given id.
    /// </summary>
    /// <param name="id">Id <see cref="DriveCliqHub"/> to be deleted.</param>
    void DeleteHub(string id);

    /// <summary>
    /// Retrieves the article description for the hub with given order number.
    /// </summary>
    /// <param name="orderNumber">The hub order number.</param>
    /// <returns>A string with the hub description.</returns>
    string? GetHubDescription(string orderNumber);

    /// <summary>
    /// Event before the hubs have been changed.
    /// </summary>
    event EventHandler DriveCliqHubsHaveChanged;
}
