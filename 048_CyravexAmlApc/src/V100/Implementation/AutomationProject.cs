/*
 * Models the V100 automation project root. The constructor gives it empty attribute, element and
 * link arrays plus the AutomationProject role class. The four project properties are not XML
 * members of their own; each reads and writes a named entry in that attribute list through the
 * shared get and set helpers.
 */
using System.Xml.Serialization;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V100.Implementation
{
    [RefRoleClass("AutomationProjectConfigurationRoleClassLib/AutomationProject")]
    [ApcVersion(ApcVersion.V100)]
    internal class AutomationProject : AutomationMlModelBase, IAutomationProject
    {
        public AutomationProject()
        {
            Attribute = [];
            SupportedRoleClass =
            [
                new SystemUnitClassTypeSupportedRoleClass
                {
                    RefRoleClassPath = "AutomationProjectConfigurationRoleClassLib/AutomationProject"
                }
            ];
            InternalElement = [];
            InternalLink = [];
        }
        /// <summary>
        /// XmlIgnore keeps the property itself out of serialization, so the value travels only in
        /// the attribute entry. nameof makes the key the property name, so renaming the property
        /// also renames the key written to and searched for in documents.
        /// </summary>
        [XmlIgnore]
        public string? ProjectInformation
        {
            get { return TryGetAttributeValue(nameof(ProjectInformation)); }
            set { SetAttributeValue(nameof(ProjectInformation), value); }
        }

        [XmlIgnore]
        public string? ProjectManufacturer
        {
            get { return TryGetAttributeValue(nameof(ProjectManufacturer)); }
            set { SetAttributeValue(nameof(ProjectManufacturer), value); }
        }

        [XmlIgnore]
        public string? ProjectRevision
        {
            get { return TryGetAttributeValue(nameof(ProjectRevision)); }
            set { SetAttributeValue(nameof(ProjectRevision), value); }
        }

        [XmlIgnore]
        public string? ProjectSign
        {
            get { return TryGetAttributeValue(nameof(ProjectSign)); }
            set { SetAttributeValue(nameof(ProjectSign), value); }
        }
    }
}
