/*
 * Represents a node in the configuration wizard's navigation tree, serialized with camelCase
 * names. Each node holds an id, a localized name, an error flag and child nodes. The copy
 * constructor and Clone copy the same scalar fields but copy Children differently.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Cyravex.TstCloud.Business.Web.Models.DeviceConfig
{
    [DebuggerDisplay("WebCatNavigation: {Id} {LocalizedName}")]
    [DataContract]
    public class WebConfigurationWizardNavigationObject
    {
        public WebConfigurationWizardNavigationObject()
        {
            Children = new List<WebConfigurationWizardNavigationObject>();
        }

        public WebConfigurationWizardNavigationObject(WebConfigurationWizardNavigationObject configurationWizardNavigationObject)
        {
            Id = configurationWizardNavigationObject.Id;
            PageHasErrors = configurationWizardNavigationObject.PageHasErrors;
            LocalizedName = configurationWizardNavigationObject.LocalizedName;
            // Shares the source's Children list instance, so adding a child to either node shows
            // up in both.
            Children = configurationWizardNavigationObject.Children;
        }

        [DataMember(Name = "children")]
        public IList<WebConfigurationWizardNavigationObject> Children { get; set; }

        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "localizedName")]
        public string LocalizedName { get; set; }

        [DataMember(Name = "pageHasErrors")]
        public bool PageHasErrors { get; set; }

        public WebConfigurationWizardNavigationObject Clone()
        {
            // Children goes into a new list, but the child nodes themselves are shared, so this
            // copies only one level.
            return new WebConfigurationWizardNavigationObject
            {
                Id = Id,
                LocalizedName = LocalizedName,
                PageHasErrors = PageHasErrors,
                Children = new List<WebConfigurationWizardNavigationObject>(Children)
            };
        }
    }
}
