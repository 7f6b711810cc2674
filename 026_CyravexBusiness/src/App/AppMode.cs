/*
 * Application mode contract: Wpf or AspNet, as enum and flags.
 */
namespace Cyravex.Business.App
{
  public interface IApplicationMode
  {
    AppMode GetMode();
    bool IsAspNetApplication { get; }
    bool IsWpfApplication { get; }
  }

  public enum AppMode
  {
    Wpf,
    AspNet
  }
}
