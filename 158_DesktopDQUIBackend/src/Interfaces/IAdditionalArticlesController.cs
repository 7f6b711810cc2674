using System;
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Shared.DQ.DomainModel;
using Siemens.Sizer.Significance;

namespace Desktop.DQ.UI.Backend.Interfaces;

/// <summary>
/// Controller for retrieving and managing additional DriveCliq articles.
/// </summary>
public interface IAdditionalArticlesController : IController
{
    /// <summary>
    /// Gets all <see cref="DriveCliqAdditionalArticle"/> of the current axis.
    /// </summary>
    public IReadOnlyList<DriveCliqAdditionalArticle> AdditionalArticles { get; }

    /// <summary>
    /// Adds a new product with the given order number.
    /// </summary>
    /// <param name="orderNumber">Order number of the product to be added.</param>
    /// <param name="configLength">Length configured by the configurator.</param>
    void AddProductByOrderNumber(string orderNumber, SZDouble? configLength = null);

    /// <summary>
    /// Deletes <see cref="DriveCliqConnectionArticle"/> with given id.
    /// </summary>
    /// <param name="id">Id of the <see cref="DriveCliqConnectionArticle"/> to be deleted.</param>
    void DeleteAdditionalArticle(string id);

    /// <summary>
    /// Checks if the order number of the article is valid.
    /// </summary>
    /// <param name="orderNumber">Order number of the component to be checked.</param>
    /// <returns>True if order number is valid, else false.</returns>
    bool IsOrderNumberValid(string orderNumber);

    /// <summary>
    /// Updates an <see cref="DriveCliqAdditionalArticle"/> with the given id.
    /// </summary>
    /// <param name="id">Id of the <see cref="DriveCliqAdditionalArticle"/> to be updated.</param>
    /// <param name="description">New description of the cable.</param>
    /// <param name="customLength">Custom length of the cable.</param>
    /// <param name="comment">New comment of the cable.</param>
    void UpdateAdditionalArticle(string id, string description, SZDouble customLength, string comment);

    /// <summary>
    /// Updates the additional articles fields with the given list of additional articles after updating them in the database.
    /// </summary>
    /// <param name="additionalArticles">List of additional articles in the current axis.</param>
    void UpdateAdditionalArticlesFieldsFromDatabase(IList<DriveCliqAdditionalArticle> additionalArticles);

    /// <summary>
    ///  Changes order number of the existing article with the given values from the configurator.
    /// </summary>
    /// <param name="orderNumber">Order number of the additional cable configured by the configurator.</param>
    /// <param name="configuratorLengthValue">Length of the additional cable configured by the configurator.</param>
    /// <param name="id">Id of the additional cable configured by the configurator.</param>
    public void UpdateArticleByConfigurator(string orderNumber, SZDouble? configuratorLengthValue, string id);

    /// <summary>
    /// Event before the additional articles have been changed.
    /// </summary>
    event EventHandler AdditionalArticlesChanged;
}
