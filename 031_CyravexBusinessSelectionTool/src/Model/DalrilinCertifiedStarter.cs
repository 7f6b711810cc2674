using System.Collections.Generic;
using System.Xml.Serialization;

namespace Cyravex.Business.SelectionTool.Model
{
	/// <summary>
	/// A certified starter (a combination of articles) of the certified starter XML data.
	/// </summary>
	public class DalrilinCertifiedStarter<TArticle> where TArticle : DalrilinCertifiedArticle
	{
		[XmlElement(ElementName = "Article")]
		public List<TArticle> Articles { get; set; } = new List<TArticle>();
	}

	/// <summary>A starter certified to IEC standards.</summary>
	public class DalrilinIecCertifiedStarter : DalrilinCertifiedStarter<IecStandardCertifiedArticle>
	{
	}

	/// <summary>A starter certified to UL standards.</summary>
	public class DalrilinUlCertifiedStarter : DalrilinCertifiedStarter<UlStandardCertifiedArticle>
	{
	}
}
