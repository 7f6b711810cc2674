/*
 * Serializable flat view of a business object; each constructor takes one selection-tool type and
 * fills Id, Name and Type. Identifiable and IdentifiableAssociation sources also copy their
 * property dictionary. Folder, Project and ProjectOverviewItem sources get a fixed Type of Folder
 * or Solution and leave Properties null. ConvertTo chooses a constructor by runtime type, testing
 * IdentifiableAssociation before Identifiable, and WebProject, WebSolution and WebFolder build on
 * this class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.TstCloud.Business.ProjectionEntities;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Web.Models
{
  [DataContract]
  public class WebBusinessObject
  {
    #region Constructor

    /// <summary>
    /// Properties starts empty here, so callers that fill fields by hand can add entries without a
    /// null check.
    /// </summary>
    public WebBusinessObject()
    {
      this.Properties = new Dictionary<String, Object>();
    }

    public WebBusinessObject(Identifiable identifiable)
    {
      if (null == identifiable)
      {
        throw new ArgumentNullException("identifiable");
      }

      this.Id = identifiable.Id;
      this.Name = identifiable.Name;
      this.Type = identifiable.Type;
      // ToDictionary builds a new dictionary from the returned pairs and throws if any key
      // repeats.
      this.Properties = identifiable.GetPropertyDictionary().ToDictionary(x=>x.Key, x=>x.Value);

      // Only a Device fills LocalizedDeviceTypeId. For any other Identifiable, that field and the
      // timestamps stay null unless the ExtensibleGroup check below matches.
      var device = identifiable as Device;
      if (null != device)
      {
        this.LocalizedDeviceTypeId = device.DeviceTypeId;
        this.CreationTime = device.CreationTime;
        this.LastWriteTime = device.LastWriteTime;
      }

      var project = identifiable as ExtensibleGroup;
      if (null != project)
      {
        this.CreationTime = project.CreationTime;
        this.LastWriteTime = project.LastWriteTime;
      }
    }

    public WebBusinessObject(IdentifiableAssociation identifiableAssociation)
    {
      if (null == identifiableAssociation)
      {
        throw new ArgumentNullException("identifiableAssociation");
      }

      this.Id = identifiableAssociation.Id;
      this.Name = identifiableAssociation.Name;
      this.Type = identifiableAssociation.Type;
      this.Properties = identifiableAssociation.GetPropertyDictionary().ToDictionary(x => x.Key, x => x.Value);
    }

    public WebBusinessObject(Folder folder)
    {
      if (null == folder)
      {
        throw new ArgumentNullException("folder");
      }

      this.Id = folder.Id;
      this.Name = folder.FolderName;
      // Folders carry no property dictionary here, so Properties stays null.
      this.Type = "Folder";
    }

    public WebBusinessObject(Project project)
    {
      if (null == project)
      {
        throw new ArgumentNullException("project");
      }

      this.Id = project.Id;
      this.Name = project.ProjectName;
      // Project and ProjectOverviewItem both map to Type Solution, and neither sets Properties or
      // the timestamps.
      this.Type = "Solution";
    }

    public WebBusinessObject(ProjectOverviewItem project)
    {
      if (null == project)
      {
        throw new ArgumentNullException("project");
      }

      this.Id = project.Id;
      this.Name = project.ProjectName;
      this.Type = "Solution";
    }

    #endregion Constructor

    #region Properties

    [DataMember(Name = "id")]
    public String Id { get; set; }

    [DataMember(Name = "name")]
    public String Name { get; set; }

    [DataMember(Name = "parentId")]
    public String ParentId { get; set; }

    [DataMember(Name = "properties")]
    public Dictionary<String, Object> Properties { get; set; }

    [DataMember(Name = "type")]
    public String Type { get; set; }

    [DataMember(Name = "localizedDeviceTypeId")]
    public String LocalizedDeviceTypeId { get; set; }

    [DataMember(Name = "creationTime")]
    public DateTime? CreationTime { get; set; }

    [DataMember(Name = "lastWriteTime")]
    public DateTime? LastWriteTime { get; set; }

    #endregion Properties

    #region Public methods and operators

    /// <summary>
    /// Returns null for null input. IdentifiableAssociation is tested first, so an object matching
    /// both types uses that constructor. Any other type throws.
    /// </summary>
    public static WebBusinessObject ConvertTo(IIdentifiable<String> businessObject)
    {
      if (null == businessObject)
      {
        return null;
      }

      if (businessObject is IdentifiableAssociation)
      {
        return new WebBusinessObject((IdentifiableAssociation)businessObject);
      }

      if (businessObject is Identifiable)
      {
        return new WebBusinessObject((Identifiable)businessObject);
      }

      throw new Exception("business object could not to be converted.");
    }

    #endregion Public methods and operators
  }
}
