/*
 * Holds requirement detail rows split into left, center and right column lists.
 */
using Desktop.Common.UI.Frontend;
using System.Collections.Generic;

namespace Desktop.Converter.UI.Frontend.Common.Models
{
   public class RequirementsModelUI
   {
      /// <summary>
      /// Each access builds a new instance with new lists, so callers never share mutable lists
      /// through Empty.
      /// </summary>
      public static RequirementsModelUI Empty => new RequirementsModelUI(new List<DetailModel>(), new List<DetailModel>(), new List<DetailModel>());
      public List<DetailModel> Left { get; }
      public List<DetailModel> Center { get; }
      public List<DetailModel> Right { get; }
      /// <summary>
      /// The lists are stored as they are passed in, without copying or null checks.
      /// </summary>
      public RequirementsModelUI(List<DetailModel> left, List<DetailModel> center, List<DetailModel> right)
      {
         Left = left;
         Center = center;
         Right = right;
      }
   }
}
