// IArticleSelectorPresenter: the interface that ArticleSelectorViewModel implements and its callers use (missing from the first commit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Models;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Base.Windows.Prism;
using Cyravex.DesignPatterns;
using Cyravex.Logging;
using Cyravex.State;
using Cyravex.Windows.Prism;
using Cyravex.ComponentModel;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ViewModels;

public interface IArticleSelectorPresenter : IDisposable
{
    ArticleInformationViewModel ArticleInformationArea { get; set; }
    ArticleSummaryViewModel ArticleSummaryArea { get; set; }
    ArticleTreeViewModel ArticleTreeArea { get; set; }
    DelegateCommand GoToOrderListCommand { get; set; }
    string NavigationHeight { get; }
    double SeperatorHeight { get; }
    bool ShowGoToOrderList { get; set; }
    string SummaryHeight { get; }
    string SummaryMinHeight { get; }
    IEnumerable<IEnumerable<object>> NotificationFilter(object subject, object args);
    void ObserverSubjectUpdated(object sender, object arg);
    void Refresh();
    void Reset();
}
