/*
 * Solution form of WebBusinessObject; it builds on the Identifiable base constructor, then copies
 * the creation and last write times.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Web.Models
{
  [DataContract]
  public class WebSolution : WebBusinessObject
  {
    #region Constructors

    public WebSolution()
    {
    }

    /// <summary>
    /// A null solution already throws in the base constructor.
    /// </summary>
    public WebSolution(Solution solution) : base((Identifiable)solution)
    {
      if (null == solution)
      {
        throw new ArgumentNullException("solution");
      }

      this.CreationTime = solution.CreationTime;
      this.LastWriteTime = solution.LastWriteTime;
    }

    #endregion Constructors
  }
}
