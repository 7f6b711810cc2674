/*
 * Event data that carries the base type whose selection changed to the event's handlers.
 */
using System;

namespace Desktop.Converter.UI.Frontend.Common.Models
{
   public class BasetypeSelectionChangedEventArgs: EventArgs
   {
      public BasetypeSelectionChangedEventArgs(BaseBasetype4UI baseType)
      {
         BaseType = baseType;
      }

      public BaseBasetype4UI BaseType { get; set; }
   }
}
