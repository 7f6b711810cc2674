/*
 * Rule contract exposing the module name and text id it refers to.
 */
namespace Cyravex.Business.Rules
{
  public interface IRuleWithNavigation
  {
    string ModuleName { get; }

    string TextId { get; }
  }
}
