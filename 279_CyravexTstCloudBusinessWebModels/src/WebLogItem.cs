/*
 * Client log entry with URL, details, time, level, message, browser info and stack trace. All
 * setters are private and nothing here sets them, so values arrive only through deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Web.Models
{
  [DataContract]
  public class WebLogItem
  {
    [DataMember(Name="url")]
    public String Url { get; private set; }

    [DataMember(Name = "details")]
    public String Details { get; private set; }

    [DataMember(Name = "logTime")]
    public DateTime LogTime { get; private set; }

    [DataMember(Name = "logLevel")]
    public String LogLevel { get; private set; }

    [DataMember(Name = "message")]
    public String Message { get; private set; }

    [DataMember(Name = "browserInfo")]
    public String BrowserInfo { get; private set; }

    [DataMember(Name = "stackTrace")]
    public String StackTrace { get; private set; }
  }
}
