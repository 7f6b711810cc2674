/*
 * Typed read and write helpers for graph element properties. Values are converted with the
 * invariant culture, so reads do not depend on the machine's locale.
 */
using System;
using System.Globalization;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model.Helper
{
  public static class GraphPropertiesHelper
  {
    /// <summary>
    /// A missing property reads as false. Text other than a boolean string makes Convert.ToBoolean
    /// throw FormatException.
    /// </summary>
    public static bool GetBooleanProperty (this IGraphElement graphElement, string propertyKey)
    {
      var property = graphElement.GetProperty (propertyKey);
      return property != null && Convert.ToBoolean (property, CultureInfo.InvariantCulture);
    }

    public static int GetIntegerProperty (this IGraphElement graphElement, string propertyKey)
    {
      var property = graphElement.GetProperty (propertyKey);
      // A missing property reads as 0. Text that is not an integer throws.
      return property == null ? 0 : Convert.ToInt32 (property, CultureInfo.InvariantCulture);
    }

    public static double GetDoubleProperty (this IGraphElement graphElement, string propertyKey)
    {
      var property = graphElement.GetProperty (propertyKey);
      // A missing property reads as 0, like GetIntegerProperty; non-numeric text throws FormatException.
      return property == null ? 0 : Convert.ToDouble (property, CultureInfo.InvariantCulture);
    }

    public static string GetStringProperty (this IGraphElement graphElement, string propertyKey)
    {
      // A value that is not a string yields null, just as a missing one does.
      return graphElement.GetProperty (propertyKey) as string;
    }

    public static void SetBooleanProperty (this IGraphElement graphElement, string propertyKey, bool value)
    {
      // The value is stored as the text "True" or "False", which GetBooleanProperty and
      // IsCurrentItemLocked read back.
      graphElement.SetProperty (propertyKey, (value.ToString (CultureInfo.InvariantCulture)), true);
    }

    public static void SetStringProperty (this IGraphElement graphElement, string propertyKey, string value)
    {
      graphElement.SetProperty (propertyKey, value, true);
    }
  }
}
