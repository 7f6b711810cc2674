using System;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;

namespace Desktop.Common.UI.Backend.Controller.UpdateArticles;

/// <summary>
/// Runs the update-articles service for its strategy (see <see cref="NewUpdateArticleController"/>).
/// </summary>
public interface INewUpdateArticleController : IController
{
    event EventHandler ResultChanged;

    event EventHandler StateChanged;

    SearchServiceState State { get; }

    UpdateArticlesResult Result { get; }
}
