/*
 * Records an add-device statistics event with the device type id and the active module as source.
 * This happens when a device is added to the solution graph while one of four listed modules is
 * selected; removals are ignored. Unlike ArticleEventHandler's list, it includes
 * ProjectDeviceProperties and leaves out the two configurators.
 */
using System.Collections.Generic;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.ComponentModel;

namespace Cyravex.Base.SelectionTool.EventTracking
{
  public class DeviceEventHandler : AbstractEventHandler<Device>, IDeviceEventHandler
  {
    public DeviceEventHandler(IChangeTrackingService changeTracking, ISolutionGraph solutionGraph, IStateMachineClientApplication applicationStateClient, IStatisticsService statisticsService)
      : base(changeTracking, solutionGraph, applicationStateClient, statisticsService)
    {
      // Off until a matching module state arrives; devices added before then also enter the base
      // class's ignore set and are never recorded.
      SwitchedOff = true;
    }

    private bool SwitchedOff { get; set; }

    protected override bool CurrentApplicationStateShouldBeProcessed()
    {
      return !SwitchedOff;
    }

    protected override void OnApplicationStateChangedInternal(ApplicationModuleSelectedState applicationState)
    {
      // Leaving a listed module for any other one, or for a null module, switches recording off
      // again.
      switch (applicationState.AppModule)
      {
        case "ProjectDeviceProperties":
        case "ProductSearch":
        case "Projects":
        case "NewDevice":
          SwitchOn();
          break;
        default:
          SwitchOff();
          break;
      }
    }

    protected override void ProcessAdd(IStatisticsService statisticsService, Device device, string source)
    {
      var parameters = new Dictionary<string, string>()
      {
        {"DeviceTypeId", device.DeviceTypeId },
        { "Source", source }
      };
      statisticsService.RecordAsync(Business.GlobalConstants.StatisticsEventIds.AddDeviceEvent, parameters);
    }

    protected override void ProcessRemove(IStatisticsService statisticsService, Device device, string source)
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
