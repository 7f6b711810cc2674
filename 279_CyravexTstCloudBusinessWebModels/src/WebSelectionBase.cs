/*
 * Base data for a selectable item: id, localized name, selection type id and an integer sort key,
 * each under a fixed JSON name.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Web.Models
{
  [DataContract]
  public class WebSelectionBase
  {
    [DataMember(Name = "id")]
    public String Id { get; set; }

    [DataMember(Name = "localizedName")]
    public String LocalizedName { get; set; }

    [DataMember(Name = "selectionTypeId")]
    public String SelectionTypeId { get; set; }

    [DataMember(Name = "sorting")]
    public Int32 Sorting { get; set; }
  }
}
