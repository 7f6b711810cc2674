using System.Xml.Serialization;

namespace Cyravex.Business.SelectionTool.Model
{
	/// <summary>
	/// Base of the articles of a certified starter (IEC: <see cref="IecStandardCertifiedArticle"/>,
	/// UL: <see cref="UlStandardCertifiedArticle"/>), read from the certified starter XML data.
	/// </summary>
	public class DalrilinCertifiedArticle
	{
		private string _type;

		/// <summary>
		/// The role of the article in the starter, e.g. "Contactor" (see DalrilinCertifiedArticleHelper).
		/// </summary>
		[XmlElement(ElementName = "Type")]
		public string Type
		{
			get => _type;
			set => _type = value == null ? null : string.Intern(value);
		}
	}
}
