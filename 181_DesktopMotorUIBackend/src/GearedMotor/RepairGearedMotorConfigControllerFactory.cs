/*
 * Creates a RepairGearedMotorConfigController for a given axis, giving each one the update-article
 * controller factory received at construction.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.UpdateArticles;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Backend.GearedMotor;

public class RepairGearedMotorConfigControllerFactory
  : IRepairGearedMotorConfigControllerFactory
{
  public INewUpdateMotorArticleControllerFactory NewUpdateMotorArticleControllerFactory { get; }

  public RepairGearedMotorConfigControllerFactory(
    INewUpdateMotorArticleControllerFactory newUpdateMotorArticleControllerFactory)
  {
    NewUpdateMotorArticleControllerFactory = newUpdateMotorArticleControllerFactory;
  }

  public IRepairConfigController Create(IAxis axis)
  {
    // Returns a new controller on every call, so nothing is shared between axes apart from the
    // factory.
    return new RepairGearedMotorConfigController(axis, NewUpdateMotorArticleControllerFactory);
  }
}
