/*
 * Generic response envelope that wraps the payload in DataContent, with two flags reporting a lost
 * session or an external logout.
 */
using System;
using Cyravex.TstCloud.Business.Web;
using System.Web;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Web.Models
{
  [DataContract]
  public class WebResponseBase<T>
  {
    [DataMember(Name = "sessionLost")]
    public Boolean SessionLost { get; set; }

    [DataMember(Name = "loggedOutExternal")]
    public Boolean LoggedOutExternal { get; set; }

    [DataMember(Name = "dataContent")]
    public T DataContent { get; set; }
  }
}
