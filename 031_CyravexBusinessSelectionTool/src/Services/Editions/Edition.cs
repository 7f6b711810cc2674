using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Services.Editions
{
	/// <summary>
	/// A product edition: which device types, MLFBs and app modules are hidden, which graphics and
	/// texts are replaced, contacts, plug-ins and the edition's settings. Read and written as XML by
	/// the edition helper of the shell.
	/// </summary>
	public class Edition
	{
		/// <summary>
		/// The state without an edition (no name, nothing replaced); a new instance each time, so no caller changes
		/// another's.
		/// </summary>
		public static Edition Default => new Edition { Name = string.Empty };

		public string Name { get; set; }
		public string Author { get; set; }
		public string Description { get; set; }
		public string Version { get; set; }
		public string InternalVersion { get; set; }
		public string ModifiedDateTime { get; set; }
		public bool IsMlfbHiddenDefault { get; set; } = true;
		public bool IsDeviceTypeHiddenDefault { get; set; } = true;
		public bool IsEditable { get; set; } = true;
		public string SplashScreenHeaderColor { get; set; }
		public bool HasExclusiveSettings { get; set; }
		public bool UseDevicePlaceholders { get; set; }
		public string UpdateVersionXmlUrl { get; set; }
		public bool IsEghEdition { get; set; }
		public string ExportTemplateFileName { get; set; } = string.Empty;
		public string ExportPortraitTemplateFileName { get; set; } = string.Empty;
		public string StatisticPrefix { get; set; } = string.Empty;

		/// <summary>
		/// Set when the edition file could not be read; such an edition carries only its name.
		/// </summary>
		public bool IsLoadError { get; set; }

		public ISet<HideableBusinessObject> AppModules { get; } = new HashSet<HideableBusinessObject>();
		public ISet<HideableBusinessObject> DeviceTypes { get; } = new HashSet<HideableBusinessObject>();
		public ISet<HideableBusinessObject> Mlfbs { get; } = new HashSet<HideableBusinessObject>();
		public IList<ReplaceGraphic> Graphics { get; } = new List<ReplaceGraphic>();
		public ISet<Translation> Texts { get; } = new HashSet<Translation>();
		public ISet<Translation> FeedbackTexts { get; } = new HashSet<Translation>();
		public ISet<Cyravex.Person.Person> Contacts { get; } = new HashSet<Cyravex.Person.Person>();
		public IList<PlugIn> PlugIns { get; } = new List<PlugIn>();
		public IList<string> FeedbackUrls { get; } = new List<string>();
	}
}
