/*
 * Adds a setting range, serialized as the XML element "sr", to the certified article; non-null
 * values are interned so equal strings share one instance.
 */
using System.Xml.Serialization;

namespace Cyravex.Business.SelectionTool.Model
{
	//POCO object for XML derivation generation
	public class IecStandardCertifiedArticle : DalrilinCertifiedArticle
	{
		private string _settingRange;

		[XmlElement(ElementName = "sr")]
		public string SettingRange
		{
			get
			{
				return _settingRange;
			}
			set
			{
				_settingRange = ( value == null ) ? null : string.Intern(value);
			}
		}

	}
}
