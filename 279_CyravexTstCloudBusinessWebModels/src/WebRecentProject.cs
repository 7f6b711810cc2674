/*
 * Entry in a recent projects list: name, id and a last-modified value kept as a string rather than
 * a date.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Web.Models
{
  [DataContract]
  public class WebRecentProject
  {
    [DataMember(Name = "name")]
    public String Name { get; set; }

    [DataMember(Name = "id")]
    public String Id { get; set; }

    [DataMember(Name = "lastModified")]
    public String LastModified { get; set; }
  }
}
