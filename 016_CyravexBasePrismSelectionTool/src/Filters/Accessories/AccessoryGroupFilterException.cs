/*
 * Custom exception deriving from Exception; each constructor forwards its optional message and
 * inner exception unchanged to the base.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories
{
  public class AccessoryGroupFilterException: Exception
  {
    public AccessoryGroupFilterException ()
    {
    }


    public AccessoryGroupFilterException ( string message ) : base (message)
    {
    }


    /// <summary>
    /// The wrapped exception becomes InnerException, keeping the underlying cause available.
    /// </summary>
    public AccessoryGroupFilterException ( string message, Exception inner ) : base( message, inner ) 
    {
    }
  }
}
