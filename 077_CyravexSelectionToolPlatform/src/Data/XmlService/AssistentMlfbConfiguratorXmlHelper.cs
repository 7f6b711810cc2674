/*
 * Reads assistant MLFB configuration rules for one device type out of that type's XML and turns
 * them into MlfbConfiguration objects. The public overload fetches the XML through IXmlService.
 * The middle overload picks the Context elements typed as AssistentMlfbConfigurator. The last
 * overload walks the MlfbConfigurations, MlfbConfiguration and MlfbConfigurationCondition elements
 * beneath them. The nested constant structs hold every element and attribute name that walk uses,
 * laid out in the same nesting as the XML.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.IPC;

namespace Cyravex.SelectionTool.Platform.Data.XmlService;

public static class AssistentMlfbConfiguratorXmlHelper
{
    /// <summary>
    /// Looks up the XML by device family name and device type name. The returned list is built
    /// eagerly, so parse errors surface during this call and not during later enumeration.
    /// </summary>
    public static IEnumerable<MlfbConfiguration> DeserializeAssistentMlfbConfiguration(IXmlService xmlService, DeviceType deviceType)
    {
        return DeserializeAssistentMlfbConfiguration(
            xmlService.GetXmlFileByDeviceType(deviceType.DeviceFamily.Name, deviceType.Name)
        );
    }

    private static IEnumerable<MlfbConfiguration> DeserializeAssistentMlfbConfiguration(XElement xmlElement)
    {
        // Every Context element anywhere in the document must carry a Type attribute, because
        // reading Value on a missing one throws a NullReferenceException. Only contexts whose Type
        // equals AssistentMlfbConfigurator are passed on.
        return DeserializeAssistentMlfbConfiguration(
            xmlElement.Descendants(AssistentMlfbConfigurator.Context).Where(
                el => el.Attribute(AssistentMlfbConfigurator.Type).Value == AssistentMlfbConfigurator.ElementName
            )
        );
    }

    private static IEnumerable<MlfbConfiguration> DeserializeAssistentMlfbConfiguration(
        IEnumerable<XElement> assistentMlfConfigurations
    )
    {
        // Descendants is used at each level, so matching elements are found at any depth below
        // their parent, not only as direct children.
        var mlfbConfigurationcs = new List<MlfbConfiguration>();
        foreach (var assistentMlfConfiguration in assistentMlfConfigurations)
        {
            foreach (var mlfbConfigurations in assistentMlfConfiguration.Descendants(
                         AssistentMlfbConfigurator.Elements.MlfbConfigurations.ElementName
                     ))
            {
                foreach (var mlfbConfigurationXmlElement in mlfbConfigurations.Descendants(
                             AssistentMlfbConfigurator.Elements.MlfbConfigurations.MlfbConfiguration.ElementName
                         ))
                {
                    // Starts empty, so a configuration with no conditions group still gets an
                    // empty, non-null condition list.
                    var mlfbConfigurationConditions = new List<MlfbConfigurationCondition>();
                    foreach (var mlfbConfigurationConditionsXmlElement in mlfbConfigurationXmlElement.Descendants(
                                 AssistentMlfbConfigurator.Elements.MlfbConfigurations.MlfbConfiguration.
                                     MlfbConfigurationConditions.ElementName
                             ))
                    {
                        // Each condition needs both a SelectionTypeId and a Value attribute. Their
                        // text is passed on unparsed, as strings.
                        mlfbConfigurationConditions = mlfbConfigurationConditionsXmlElement
                            .Descendants(AssistentMlfbConfigurator.Elements.MlfbConfigurations.MlfbConfiguration
                                .MlfbConfigurationConditions.MlfbConfigurationCondition.ElementName)
                            .Select(
                                mlfbConfigurationCondition => new MlfbConfigurationCondition(
                                    mlfbConfigurationCondition
                                        .Attribute(
                                            AssistentMlfbConfigurator.Elements.MlfbConfigurations.MlfbConfiguration
                                                .MlfbConfigurationConditions.MlfbConfigurationCondition.Attributes
                                                .SelectionTypeId
                                        ).Value,
                                    mlfbConfigurationCondition
                                        .Attribute(
                                            AssistentMlfbConfigurator.Elements.MlfbConfigurations.MlfbConfiguration
                                                .MlfbConfigurationConditions.MlfbConfigurationCondition.Attributes.Value
                                        ).Value
                                )
                            ).ToList();
                    }

                    // Priority and MlfbPosition are required and must be integer text. int.Parse
                    // turns "3" into 3 but throws a FormatException for "3a". A missing attribute
                    // throws before parsing. Either failure aborts the whole deserialization.
                    // MlfbValue is kept as a string.
                    mlfbConfigurationcs.Add(
                        new MlfbConfiguration(
                            int.Parse(
                                mlfbConfigurationXmlElement.Attribute(
                                    AssistentMlfbConfigurator.Elements.MlfbConfigurations.MlfbConfiguration.Attributes
                                        .Priority
                                ).Value
                            ),
                            mlfbConfigurationXmlElement.Attribute(
                                AssistentMlfbConfigurator.Elements.MlfbConfigurations.MlfbConfiguration.Attributes
                                    .MlfbValue
                            ).Value,
                            int.Parse(
                                mlfbConfigurationXmlElement.Attribute(
                                    AssistentMlfbConfigurator.Elements.MlfbConfigurations.MlfbConfiguration.Attributes
                                        .MlfbPosition
                                ).Value
                            ),
                            mlfbConfigurationConditions
                        )
                    );
                }
            }
        }

        return mlfbConfigurationcs;
    }

    /// <summary>
    /// Each constant's struct path mirrors its XML path. For example,
    /// Elements.MlfbConfigurations.MlfbConfiguration.Attributes.Priority names the Priority
    /// attribute of an MlfbConfiguration element.
    /// </summary>
    public struct AssistentMlfbConfigurator
    {
        public const string Context = "Context";
        public const string Type = "Type";
        public const string ElementName = "AssistentMlfbConfigurator";

        public struct Elements
        {
            public struct MlfbConfigurations
            {
                public const string ElementName = "MlfbConfigurations";

                public struct MlfbConfiguration
                {
                    public const string ElementName = "MlfbConfiguration";

                    public struct Attributes
                    {
                        public const string Priority = "Priority";
                        public const string MlfbValue = "MlfbValue";
                        public const string MlfbPosition = "MlfbPosition";
                    }

                    public struct MlfbConfigurationConditions
                    {
                        public const string ElementName = "MlfbConfigurationConditions";

                        public struct MlfbConfigurationCondition
                        {
                            public const string ElementName = "MlfbConfigurationCondition";

                            public struct Attributes
                            {
                                public const string SelectionTypeId = "SelectionTypeId";
                                public const string Value = "Value";
                            }
                        }
                    }
                }
            }
        }
    }
}
