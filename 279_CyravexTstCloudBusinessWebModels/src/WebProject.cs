/*
 * Project form of WebBusinessObject; it builds on the Identifiable base constructor, then copies
 * the creation and last write times.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Web.Models
{
  [DataContract]
  public class WebProject : WebBusinessObject
  {
    #region Constructor

    public WebProject()
    {
    }

    /// <summary>
    /// A null project already throws in the base constructor, with the parameter name identifiable.
    /// </summary>
    public WebProject(Cyravex.Business.SelectionTool.Model.Project project) : base((Identifiable)project)
    {
      if (null == project)
      {
        throw new ArgumentNullException("project");
      }

      this.CreationTime = project.CreationTime;
      this.LastWriteTime = project.LastWriteTime;
    }

    #endregion Constructor
  }
}
