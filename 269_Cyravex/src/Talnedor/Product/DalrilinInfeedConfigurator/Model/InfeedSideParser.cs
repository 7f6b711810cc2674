/*
 * Converts between the infeed side values stored on an article property ("Left", "Right") and
 * their text ids, in both directions.
 */
namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model
{
  internal static class InfeedSideParser
  {
    public static string ToTextId(string articlePropertyValue)
    {
      switch (articlePropertyValue)
      {
        case "Left":
          return "DalrilinInfeedConfigurator.InfeedSystem.InfeedSide.Left";
        case "Right":
          return "DalrilinInfeedConfigurator.InfeedSystem.InfeedSide.Right";
        // Any other input, null included, falls to the default case and gives an empty string
        // rather than throwing.
        default:
          return string.Empty;
      }
    }

    public static string ToPropertyValue(string textId)
    {
      switch (textId)
      {
        case "DalrilinInfeedConfigurator.InfeedSystem.InfeedSide.Left":
          return "Left";
        case "DalrilinInfeedConfigurator.InfeedSystem.InfeedSide.Right":
          return "Right";
        default:
          return string.Empty;
      }
    }
  }
}
