/*
 * A tracking record for one event: account, browser environment, event id, identifier, parameters,
 * language, login state, recording time and plugin id, with names set for serialization.
 * EventParams stores the parameters as text, and EventParamsXml offers an XElement view over that
 * same string.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Cyravex.TstCloud.Business.Base;
using Cyravex.TstCloud.Business.CRM;
using Microsoft.EntityFrameworkCore;

namespace Cyravex.TstCloud.Business
{
    /// <summary>
    /// Only RecordingTime is shown in the debugger summary for this object.
    /// </summary>
    [DebuggerDisplay("RecordingTime={RecordingTime}")]
    public class TrackingObject : TrackingBase
    {
        [DataMember(Name = "account")]
        public virtual Account Account { get; set; }

        [DataMember(Name = "accountIdentifier")]
        public int? AccountIdentifier { get; set; }

        [DataMember(Name = "browserEnvironment")]
        public BrowserEnvironment BrowserEnvironment { get; set; }

        /// <summary>
        /// Plugin wert
        /// </summary>
        [DataMember(Name = "selectedCatalogItems")]
        public int BrowserEnvironmentId { get; set; }

        /// <summary>
        /// Plugin wert
        /// </summary>
        [DataMember(Name = "eventId")]
        public int EventId { get; set; }

        /// <summary>
        /// Plugin wert
        /// </summary>
        [DataMember(Name = "identifier")]
        public string Identifier { get; set; }

        /// <summary>
        /// Plugin wert
        /// </summary>
        [DataMember(Name = "eventParams")]
        public string EventParams { get; set; }

        /// <summary>
        /// Has no DataMember, so it is not serialized under its own name; its data still goes out
        /// through EventParams.
        /// </summary>
        public XElement EventParamsXml
        {
            get
            {
                if (!String.IsNullOrEmpty(EventParams))
                {
                    // Parses the string again on each get and returns a new XElement each time, so
                    // changes to the returned element are not saved unless it is assigned back.
                    // Malformed XML throws XmlException.
                    return XElement.Parse(EventParams);
                }
                return null;
            }
            // Assigning null clears EventParams, after which the getter returns null again.
            set { EventParams = value?.ToString(); }
        }

        [DataMember(Name = "language")]
        public string Language { get; set; }

        /// <summary>
        /// Plugin wert
        /// </summary>
        [DataMember(Name = "loggedIn")]
        public bool LoggedIn { get; set; }

        /// <summary>
        /// Plugin wert
        /// </summary>
        [DataMember(Name = "recordingTime")]
        public DateTime RecordingTime { get; set; }

        [DataMember(Name = "pluginId")]
        public Guid PluginId { get; set; }
    }
}
