using System;
using System.Collections.Generic;
using Shared.Common.ApplicationServices.General.SS_UpdateArticles;
using Shared.Common.DomainServices.Commons.UpdateArticle;

namespace Desktop.Common.UI.Backend.Controller.UpdateArticles;

/// <summary>
/// Strategy of the update-articles service: collects the article inputs to update and mirrors the
/// service state and result through events.
/// </summary>
public interface IUpdateArticleControllerStrategy : IControllerStrategy<UpdateArticlesInput, UpdateArticlesResult>
{
    event EventHandler StateChanged;

    event EventHandler ResultChanged;

    SearchServiceState State { get; }

    UpdateArticlesResult Result { get; }

    IEnumerable<IConfigInputFromController> ConfigInputFromController { get; set; }

    ICreateUpdateableArticleInput[] MotorArticleInput { get; set; }

    ICreateUpdateableArticleInput[] ConverterArticleInput { get; set; }

    void InvalidateArticleInput();
}
