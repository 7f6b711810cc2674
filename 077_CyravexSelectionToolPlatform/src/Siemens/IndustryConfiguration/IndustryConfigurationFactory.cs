/*
 * Creates configuration element objects with their properties or constructor arguments filled from
 * the given values, so a document can be built piece by piece and each piece converted with
 * ToXElement. Optional strings default to null. CallerElement, ComponentElement and
 * ComponentGroupElement omit these when writing, except the component description, which becomes
 * an empty attribute.
 */
using Cyravex.Base.SelectionTool.Services;
using AttributeValues = Cyravex.Base.SelectionTool.Services.IndustryConfigurationValues.Caller.AttributeValues;
using System.Xml.Serialization;
using static Cyravex.Base.SelectionTool.Services.IndustryConfigurationValues;
using static Cyravex.Base.SelectionTool.Services.IndustryConfigurationValues.Caller;


namespace Cyravex.SelectionTool.Platform.Siemens.IndustryConfiguration
{
    public class IndustryConfigurationFactory
    {

        /// <summary>
        /// The check status defaults to Complete; names and versions stay null unless passed.
        /// </summary>
        public BusinessElement CreateBusinessElement(CheckStates checkStatus = CheckStates.Complete, string configuratorName = null, string configuratorVersion = null, string xmlVersion=null)
        {
            return new() { CheckStatus = checkStatus, ConfiguratorName = configuratorName, ConfiguratorVersion = configuratorVersion, XmlVersion = xmlVersion };
        }

        /// <summary>
        /// This creator is static, unlike the others, so a caller element needs no factory
        /// instance; the action defaults to None.
        /// </summary>
        public static CallerElement CreateCallerElement(AttributeValues.ActionTypes action = AttributeValues.ActionTypes.None, string language = null, string name = null, string version = null, string xmlVersion = null)
        {
            return new() { Action = action, Language = language, Name = name, Version = version, XmlVersion = xmlVersion };
        }

        public ComponentElement CreateComponentElement(string description = null, string orderNo = null, string quantity = null)
        {
            return new() { Description = description, OrderNo = orderNo, Quantity = quantity };
        }

        public ComponentGroupElement CreateComponentGroupElement(string description)
        {
            return new() { Description = description };
        }

        public IndustryConfigurationElement CreateIndustryConfigurationElement()
        {
            return new();
        }

        public PrivateElement CreatePrivateElement(SaveDataElement saveDataElement)
        {
            return new(saveDataElement);
        }

        public PropertyElement CreatePropertyElement(string key, string value)
        {
            return new(key, value);
        }

        public PublicElement CreatePublicElement()
        {
            return new();
        }
    }
}
