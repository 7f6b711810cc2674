/*
 * Records an add-article statistics event when an article is added to the solution graph while one
 * of five listed application modules is selected. The event holds the article's Mlfb, the active
 * module as source and the parent device's type id. Removals produce no event.
 */
using System.Collections.Generic;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.ComponentModel;

namespace Cyravex.Base.SelectionTool.EventTracking
{
  public class ArticleEventHandler : AbstractEventHandler<Article>, IArticleEventHandler
  {
    public ArticleEventHandler(IChangeTrackingService changeTracking, ISolutionGraph solutionGraph,
      IStateMachineClientApplication applicationStateClient, IStatisticsService statisticsService)
      : base(changeTracking, solutionGraph, applicationStateClient, statisticsService)
    {
      // Starts switched off, so nothing is recorded until a listed module is selected.
      SwitchedOff = true;
    }

    private bool SwitchedOff { get; set; }

    protected override bool CurrentApplicationStateShouldBeProcessed()
    {
      return !SwitchedOff;
    }

    protected override void OnApplicationStateChangedInternal(ApplicationModuleSelectedState applicationState)
    {
      // Each state change re-evaluates the module: "ProductSearch" switches recording on, while
      // any unlisted name, including null, switches it off.
      switch (applicationState.AppModule)
      {
        case "ModularDeviceConfigurator":
        case "ProductSearch":
        case "Projects":
        case "NewDevice":
        case "DalrilinConfigurator":
          SwitchOn();
          break;
        default:
          SwitchOff();
          break;
      }
    }

    protected override void ProcessAdd(IStatisticsService statisticsService, Article article, string source)
    {
      var parameters = new Dictionary<string, string>
      {
        { "Mlfb", article.Mlfb },
        { "Source", source }
      };

      // When no parent Device is found, DeviceTypeId is recorded as null.
      var device = SolutionGraph.GetParent<Device>(article);
      parameters.Add("DeviceTypeId", device?.DeviceTypeId);
      statisticsService.RecordAsync(Business.GlobalConstants.StatisticsEventIds.AddArticleEvent, parameters);
    }

    protected override void ProcessRemove(IStatisticsService statisticsService, Article article, string source)
    {
    }

    private void SwitchOff()
    {
      SwitchedOff = true;
    }

    private void SwitchOn()
    {
      SwitchedOff = false;
    }
  }
}
