using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml.Linq;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Person;
using Cyravex.Xml;
using System.IO;
using Cyravex.Text;
using Cyravex.ServiceLocation;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.IO;

namespace Cyravex.Base.Prism.SelectionTool.Helper
{
	/// <summary>
	/// Static helper that reads and writes edition XML files under an Editions folder next to the
	/// executing assembly. Services are resolved through the service locator on every access, never
	/// cached.
	/// </summary>
	public static class EditionHelper
	{
		private static IAppSettings AppSettings
		{
			get
			{
				return ServiceLocator.Current.GetInstance<IAppSettings>();
			}
		}

		private static IProductService ProductService
		{
			get
			{
				return ServiceLocator.Current.GetInstance<IProductService>();
			}
		}

		private static ITextProvider<string> TextProvider
		{
			get
			{
				return ServiceLocator.Current.GetInstance<ITextProvider<string>>();
			}
		}

		/// <summary>
		/// Elements whose IsHidden attribute is missing or not a valid bool are still added, with a
		/// null hidden state. SaveEditionInFile drops such entries, so they do not survive a save.
		/// </summary>
		private static void AddElements(IEnumerable<XElement> elements, ISet<HideableBusinessObject> hiddenObjects)
		{
			foreach (XElement xElement in elements)
			{
				bool value;
				if (bool.TryParse(xElement.GetAttributeValue("IsHidden", null), out value))
				{
					hiddenObjects.Add(new HideableBusinessObject(xElement.Value, value));
				}
				else
				{
					hiddenObjects.Add(new HideableBusinessObject(xElement.Value, null));
				}
			}
		}

		private static void AddPlugIns(IEnumerable<XElement> elements, Edition edition)
		{
			foreach (XElement element in elements)
			{
				string attributeValue = element.GetAttributeValue("PlugInName", null);
				string path = element.GetAttributeValue("PlugInDll", null);
				string attributeValue2 = element.GetAttributeValue("PlugInType", null);
				// The stored PlugInDll value is treated as relative to the edition folder.
				// SaveEditionInFile writes back only the file name, so any subfolder part is lost
				// on the next save.
				string dllPath = Path.Combine(GetEditionDirectoryPath(edition.Name), path);
				edition.PlugIns.Add(new PlugIn(attributeValue, dllPath, attributeValue2));
			}
		}

		private static void AddFeedbackUrls(IEnumerable<XElement> elements, Edition edition)
		{
			foreach (XElement element in elements)
			{
				edition.FeedbackUrls.Add(element.Value);
			}
		}

		/// <summary>
		/// A text is kept only when TextId, Language and TextValue are all non-empty; a partial
		/// entry is skipped without an error.
		/// </summary>
		private static void AddTexts(IEnumerable<XElement> elements, ISet<Translation> texts)
		{
			foreach (XElement element in elements)
			{
				string attributeValue = element.GetAttributeValue("TextId", null);
				string attributeValue2 = element.GetAttributeValue("Language", null);
				string attributeValue3 = element.GetAttributeValue("TextValue", null);
				if (!string.IsNullOrEmpty(attributeValue) && !string.IsNullOrEmpty(attributeValue2) && !string.IsNullOrEmpty(attributeValue3))
				{
					texts.Add(new Translation(attributeValue, attributeValue2, attributeValue3));
				}
			}
		}

		private static void CreateEditionDirectory(string editionName)
		{
			string editionDirectoryPath = GetEditionDirectoryPath(editionName);
			if (!Directory.Exists(editionDirectoryPath))
			{
				Directory.CreateDirectory(editionDirectoryPath);
			}
		}

		private static void CreateMainEditionDirectory()
		{
			string mainEditionPath = GetMainEditionPath();
			if (!Directory.Exists(mainEditionPath))
			{
				Directory.CreateDirectory(mainEditionPath);
			}
		}

		/// <summary>
		/// Returns false instead of throwing when either directory cannot be created. The error
		/// dialog appears only if a dialog service is passed.
		/// </summary>
		public static bool CreateMainEditionDirectoryAndEditionDirectory(string editionName, IDialogService dialogService = null)
		{
			try
			{
				CreateMainEditionDirectory();
				CreateEditionDirectory(editionName);
				return true;
			}
			catch (Exception ex)
			{
				if (dialogService != null)
				{
					// The localized message is a format string whose {0} receives the edition
					// name. The exception message follows after a blank line.
					string text = string.Format(TextProvider.GetText("Editions.SaveError.Message"), editionName) + Environment.NewLine + Environment.NewLine + ex.Message;
					string text2 = TextProvider.GetText("Editions.SaveError.Title");
					dialogService.ShowMessageBox(text, text2, MessageBoxButton.OK, MessageBoxImage.Hand);
				}
			}
			return false;
		}

		private static string GetActualEditionFilePath()
		{
			return Path.Combine(GetMainEditionPath(), "ActualEdition.xml");
		}

		/// <summary>
		/// All MLFBs minus the members of the PseudoArticle group. Except also removes duplicates,
		/// and the result is evaluated lazily.
		/// </summary>
		public static IEnumerable<string> GetAllMlfbWithoutPseudoArticle()
		{
			IEnumerable<string> allMlfb = ProductService.GetAllMlfb(EditionsFilterMode.None);
			IEnumerable<string> articleGroupMembers = ProductService.GetArticleGroupMembers(null, EditionsFilterMode.None, new string[]
			{
				"PseudoArticle"
			});
			return allMlfb.Except(articleGroupMembers);
		}

		private static string GetAssemblyLocation()
		{
			return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		}

		/// <summary>
		/// A missing attribute or one that does not parse as a bool yields the default, so older
		/// files without newer flags still load.
		/// </summary>
		private static bool GetBoolValue(XElement edition, string property, bool defaultValue)
		{
			bool result;
			if (!bool.TryParse(edition.GetAttributeValue(property, null), out result))
			{
				result = defaultValue;
			}
			return result;
		}

		public static string GetChangedGraphicFullPath(string editionName, string fileName)
		{
			if (string.IsNullOrEmpty(editionName) || string.IsNullOrEmpty(fileName))
			{
				return null;
			}
			return Path.Combine(GetEditionDirectoryPath(editionName), fileName);
		}

		public static string GetChangedGraphicRelativePath(string editionName, string fileName)
		{
			if (string.IsNullOrEmpty(editionName) || string.IsNullOrEmpty(fileName))
			{
				return null;
			}
			// Relative to the assembly folder, mirroring GetEditionDirectoryPath, which combines
			// the assembly location with "Editions".
			return Path.Combine("Editions", editionName, fileName);
		}

		/// <summary>
		/// editionRootPath, despite its name, is used as the full path of the file holding the
		/// active edition name.
		/// </summary>
		public static string GetCurrentEditionName(IDialogService dialogService = null, string editionRootPath = null)
		{
			try
			{
				string text = string.IsNullOrEmpty(editionRootPath) ? GetActualEditionFilePath() : editionRootPath;
				if (!File.Exists(text))
				{
					throw new FileNotFoundException(text);
				}
				// The file holds a single element whose text is the edition name.
				return XElement.Load(text).Value;
			}
			catch (Exception ex)
			{
				// Any failure clears the stored active edition and returns an empty string, so
				// callers fall back to no edition instead of handling an exception.
				AppSettings.ActualEdition = "";
				string text2 = TextProvider.GetText("Editions.LoadActualEditionError.Message") + Environment.NewLine + Environment.NewLine + ex.Message;
				string text3 = TextProvider.GetText("Editions.LoadActualEditionError.Title");
				if (dialogService != null)
				{
					dialogService.ShowMessageBox(text2, text3, MessageBoxButton.OK, MessageBoxImage.Hand);
				}
			}
			return "";
		}

		public static string GetEditionDirectoryPath(string editionName)
		{
			return Path.Combine(GetMainEditionPath(), editionName);
		}

		public static string GetEditionFilePath(string editionName)
		{
			return Path.Combine(GetEditionDirectoryPath(editionName), editionName + FileConstants.Extensions.Xml);
		}

		public static string GetEditionStartArg(string editionName)
		{
			return "\"-Edition:" + editionName + "\"";
		}

		public static string GetMainEditionPath()
		{
			return Path.Combine(GetAssemblyLocation(), "Editions");
		}

		public static string GetOriginalGraphicFullPath(string relativePath)
		{
			// Pack URIs point to embedded resources and must not be combined with a file-system
			// path.
			if (relativePath.StartsWith("pack://"))
			{
				return relativePath;
			}
			return Path.Combine(GetAssemblyLocation(), relativePath);
		}

		public static string GetSplashScreenHeaderColor(string editionName)
		{
			if (string.IsNullOrEmpty(editionName))
			{
				return null;
			}
			string editionFilePath = GetEditionFilePath(editionName);
			Edition edition;
			try
			{
				edition = LoadEditionFromFile(editionFilePath, false);
			}
			catch
			{
				// A load failure returns an empty string here, while a missing name returns null;
				// callers can tell the two cases apart.
				return string.Empty;
			}
			return edition.SplashScreenHeaderColor;
		}

		public static string GetSplashScreenPath(string editionName)
		{
			if (string.IsNullOrEmpty(editionName))
			{
				return null;
			}
			string editionFilePath = GetEditionFilePath(editionName);
			Edition edition;
			try
			{
				edition = LoadEditionFromFile(editionFilePath, false);
			}
			catch
			{
				return null;
			}
			// Only the first graphic with the splash-screen id is used.
			ReplaceGraphic replaceGraphic = edition.Graphics.FirstOrDefault((ReplaceGraphic graphic) => graphic.GraphicTextId == "Edition.Graphics.Ids.SplashScreen");
			if (replaceGraphic == null)
			{
				return null;
			}
			return Path.Combine(GetEditionDirectoryPath(editionName), replaceGraphic.ChangedGraphicFileName);
		}

		public static bool HasExclusiveSettings(string editionName)
		{
			if (string.IsNullOrEmpty(editionName) || editionName == "")
			{
				return false;
			}
			string editionFilePath = GetEditionFilePath(editionName);
			Edition edition;
			try
			{
				edition = LoadEditionFromFile(editionFilePath, false);
			}
			catch
			{
				return false;
			}
			return edition.HasExclusiveSettings;
		}

		/// <summary>
		/// loadOnlyConfig reads just the root attributes and skips all child lists. The
		/// splash-screen header and exclusive-settings lookups use it with false, so they parse the
		/// whole file.
		/// </summary>
		public static Edition LoadEditionFromFile(Stream editionStream, bool loadOnlyConfig = false)
		{
			Edition edition = new Edition();
			XElement xelement = XElement.Load(editionStream);
			edition.Name = xelement.GetAttributeValue("Name", null);
			edition.Author = xelement.GetAttributeValue("Author", null);
			edition.Description = xelement.GetAttributeValue("Description", null);
			edition.Version = xelement.GetAttributeValue("Version", null);
			edition.InternalVersion = xelement.GetAttributeValue("InternalVersion", null);
			edition.ModifiedDateTime = xelement.GetAttributeValue("ModifiedDateTime", null);
			edition.IsMlfbHiddenDefault = GetBoolValue(xelement, "IsMlfbHiddenDefault", true);
			edition.IsDeviceTypeHiddenDefault = GetBoolValue(xelement, "IsDeviceTypeHiddenDefault", true);
			edition.IsEditable = GetBoolValue(xelement, "IsEditable", true);
			edition.SplashScreenHeaderColor = xelement.GetAttributeValue("SplashScreenHeaderColor", null);
			edition.HasExclusiveSettings = GetBoolValue(xelement, "HasExclusiveSettings", false);
			edition.UseDevicePlaceholders = GetBoolValue(xelement, "UseDevicePlaceholders", false);
			edition.UpdateVersionXmlUrl = xelement.GetAttributeValue("UpdateVersionXmlUrl", null);
			edition.IsEghEdition = GetBoolValue(xelement, "IsEghEdition", false);
			// Export template names and the statistic prefix default to an empty string instead of
			// null when absent.
			edition.ExportTemplateFileName = xelement.GetAttributeValue("ExportTemplateFileName", string.Empty);
			edition.ExportPortraitTemplateFileName = xelement.GetAttributeValue("ExportPortraitTemplateFileName", string.Empty);
			edition.StatisticPrefix = xelement.GetAttributeValue("StatisticPrefix", string.Empty);
			// The lists are cleared before filling so a freshly built Edition starts empty
			// regardless of what its constructor adds.
			edition.AppModules.Clear();
			edition.DeviceTypes.Clear();
			edition.Mlfbs.Clear();
			edition.Graphics.Clear();
			edition.Texts.Clear();
			edition.Contacts.Clear();
			edition.FeedbackTexts.Clear();
			edition.PlugIns.Clear();
			edition.FeedbackUrls.Clear();
			if (loadOnlyConfig)
			{
				return edition;
			}
			foreach (XElement xelement2 in xelement.Elements())
			{
				string text = xelement2.Name.ToString();
				// Unknown child elements are ignored. A section appearing twice is appended to,
				// not replaced.
				switch (text)
				{
				case "DeviceTypes":
					AddElements(xelement2.Elements(), edition.DeviceTypes);
					break;
				case "Mlfbs":
					AddElements(xelement2.Elements(), edition.Mlfbs);
					break;
				case "AppModules":
					AddElements(xelement2.Elements(), edition.AppModules);
					break;
				case "Graphics":
					foreach (XElement xelement3 in xelement2.Elements())
					{
						string attributeValue = xelement3.GetAttributeValue("GraphicTextId", null);
						string attributeValue2 = xelement3.GetAttributeValue("ChangedGraphicFileName", null);
						edition.Graphics.Add(new ReplaceGraphic(attributeValue, attributeValue2));
					}
					break;
				case "Contacts":
					foreach (XElement element in xelement2.Elements())
					{
						Person.Person person = new Person.Person
						{
							Name = element.GetAttributeValue("ContactName", null),
							EmailAddress = element.GetAttributeValue("ContactEmail", null),
							Description = element.GetAttributeValue("ContactDescription", null)
						};
						edition.Contacts.Add(person);
					}
					break;
				case "Texts":
					AddTexts(xelement2.Elements(), edition.Texts);
					break;
				case "FeedbackTexts":
					AddTexts(xelement2.Elements(), edition.FeedbackTexts);
					break;
				case "PlugIns":
					AddPlugIns(xelement2.Elements(), edition);
					break;
				case "FeedbackUrls":
					AddFeedbackUrls(xelement2.Elements(), edition);
					break;
				}
			}
			return edition;
		}

		public static Edition LoadEditionFromFile(string editionFilePath, bool loadOnlyConfig = false)
		{
			Edition result;
			// FileShare.Read lets other readers open the file at the same time, but writers are
			// blocked while it loads.
			using (FileStream fileStream = File.Open(editionFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				result = LoadEditionFromFile(fileStream, loadOnlyConfig);
			}
			return result;
		}

		public static void SaveActualEdition(string actualEdition, IDialogService dialogService)
		{
			try
			{
				XElement content = new XElement("ActualEdition", actualEdition);
				XDocument xdocument = new XDocument(new object[]
				{
					content
				});
				// The directory must exist before saving, otherwise Save throws on the first run.
				CreateMainEditionDirectory();
				xdocument.Save(GetActualEditionFilePath());
			}
			catch (Exception ex)
			{
				string text = TextProvider.GetText("Editions.SaveActualEditionError.Message") + Environment.NewLine + Environment.NewLine + ex.Message;
				string text2 = TextProvider.GetText("Editions.SaveActualEditionError.Title");
				// Unlike the other methods, dialogService is used without a null check here.
				dialogService.ShowMessageBox(text, text2, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		/// <summary>
		/// Writes to the path derived from edition.Name, so the edition directory must already
		/// exist. CreateMainEditionDirectoryAndEditionDirectory ensures it. Exceptions are not
		/// caught here.
		/// </summary>
		public static void SaveEditionInFile(Edition edition)
		{
			XElement xelement = new XElement("Edition");
			xelement.SetAttributeValue("Name", edition.Name);
			xelement.SetAttributeValue("Author", edition.Author);
			xelement.SetAttributeValue("Description", edition.Description);
			xelement.SetAttributeValue("Version", edition.Version);
			xelement.SetAttributeValue("InternalVersion", edition.InternalVersion);
			xelement.SetAttributeValue("ModifiedDateTime", edition.ModifiedDateTime);
			xelement.SetAttributeValue("IsMlfbHiddenDefault", edition.IsMlfbHiddenDefault);
			xelement.SetAttributeValue("IsDeviceTypeHiddenDefault", edition.IsDeviceTypeHiddenDefault);
			xelement.SetAttributeValue("IsEditable", edition.IsEditable);
			xelement.SetAttributeValue("SplashScreenHeaderColor", edition.SplashScreenHeaderColor);
			xelement.SetAttributeValue("HasExclusiveSettings", edition.HasExclusiveSettings);
			xelement.SetAttributeValue("UseDevicePlaceholders", edition.UseDevicePlaceholders);
			xelement.SetAttributeValue("UpdateVersionXmlUrl", edition.UpdateVersionXmlUrl);
			xelement.SetAttributeValue("IsEghEdition", edition.IsEghEdition);
			xelement.SetAttributeValue("ExportTemplateFileName", edition.ExportTemplateFileName);
			xelement.SetAttributeValue("ExportPortraitTemplateFileName", edition.ExportPortraitTemplateFileName);
			xelement.SetAttributeValue("StatisticPrefix", edition.StatisticPrefix);
			XElement xelement2 = new XElement("DeviceTypes");
			using (IEnumerator<HideableBusinessObject> enumerator = edition.DeviceTypes.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					HideableBusinessObject deviceType = enumerator.Current;
					// Entries with an unknown hidden state are not written, so on reload the
					// edition-wide defaults apply to them.
					if (deviceType.IsHidden != null)
					{
						XElement content = new XElement("DeviceType", deviceType.Object);
						content.SetAttributeValue("IsHidden", deviceType.IsHidden.Value);
						xelement2.Add(content);
					}
				}
			}
			xelement.Add(xelement2);
			XElement xelement3 = new XElement("Mlfbs");
			using (IEnumerator<HideableBusinessObject> enumerator = edition.Mlfbs.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					HideableBusinessObject mlfb = enumerator.Current;
					if (mlfb.IsHidden != null)
					{
						XElement content2 = new XElement("Mlfb", mlfb.Object);
						content2.SetAttributeValue("IsHidden", mlfb.IsHidden.Value);
						xelement3.Add(content2);
					}
				}
			}
			xelement.Add(xelement3);
			XElement xelement4 = new XElement("Graphics");
			using (IEnumerator<ReplaceGraphic> enumerator3 = edition.Graphics.GetEnumerator())
			{
				while (enumerator3.MoveNext())
				{
					ReplaceGraphic rg = enumerator3.Current;
					XElement xelement5 = new XElement("Graphic");
					xelement5.SetAttributeValue("GraphicTextId", rg.GraphicTextId);
					xelement5.SetAttributeValue("ChangedGraphicFileName", rg.ChangedGraphicFileName);
					xelement4.Add(xelement5);
				}
			}
			xelement.Add(xelement4);
			XElement xelement6 = new XElement("Texts");
			using (IEnumerator<Translation> enumerator4 = edition.Texts.GetEnumerator())
			{
				while (enumerator4.MoveNext())
				{
					Translation t = enumerator4.Current;
					XElement xelement7 = new XElement("Text");
					xelement7.SetAttributeValue("TextId", t.TextId);
					xelement7.SetAttributeValue("Language", t.Language);
					xelement7.SetAttributeValue("TextValue", t.TextValue);
					xelement6.Add(xelement7);
				}
			}
			xelement.Add(xelement6);
			XElement xelement8 = new XElement("AppModules");
			using (IEnumerator<HideableBusinessObject> enumerator = edition.AppModules.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					HideableBusinessObject appModule = enumerator.Current;
					if (appModule.IsHidden != null)
					{
						XElement content3 = new XElement("AppModule", appModule.Object);
						content3.SetAttributeValue("IsHidden", appModule.IsHidden.Value);
						xelement8.Add(content3);
					}
				}
			}
			xelement.Add(xelement8);
			XElement xelement9 = new XElement("Contacts");
			using (IEnumerator<Person.Person> enumerator5 = edition.Contacts.GetEnumerator())
			{
				while (enumerator5.MoveNext())
				{
					Person.Person c = enumerator5.Current;
					XElement xelement10 = new XElement("Contact");
					xelement10.SetAttributeValue("ContactName", c.Name);
					xelement10.SetAttributeValue("ContactEmail", c.EmailAddress);
					xelement10.SetAttributeValue("ContactDescription", c.Description);
					xelement9.Add(xelement10);
				}
			}
			xelement.Add(xelement9);
			XElement xelement11 = new XElement("FeedbackTexts");
			using (IEnumerator<Translation> enumerator4 = edition.FeedbackTexts.GetEnumerator())
			{
				while (enumerator4.MoveNext())
				{
					Translation ft = enumerator4.Current;
					XElement xelement12 = new XElement("Text");
					xelement12.SetAttributeValue("TextId", ft.TextId);
					xelement12.SetAttributeValue("Language", ft.Language);
					xelement12.SetAttributeValue("TextValue", ft.TextValue);
					xelement11.Add(xelement12);
				}
			}
			xelement.Add(xelement11);
			XElement xelement13 = new XElement("PlugIns");
			using (IEnumerator<PlugIn> enumerator6 = edition.PlugIns.GetEnumerator())
			{
				while (enumerator6.MoveNext())
				{
					PlugIn p = enumerator6.Current;
					XElement xelement14 = new XElement("PlugIn");
					xelement14.SetAttributeValue("PlugInName", p.Name);
					// Only the file name is stored; LoadEditionFromFile rebuilds the full path
					// from the edition folder.
					System.IO.FileInfo fileInfo = new System.IO.FileInfo(p.DllPath);
					xelement14.SetAttributeValue("PlugInDll", fileInfo.Name);
					xelement14.SetAttributeValue("PlugInType", p.Type);
					xelement13.Add(xelement14);
				}
			}
			xelement.Add(xelement13);
			XElement xelement15 = new XElement("FeedbackUrls");
			using (IEnumerator<string> enumerator8 = edition.FeedbackUrls.GetEnumerator())
			{
				while (enumerator8.MoveNext())
				{
					string url = enumerator8.Current;
					XElement content4 = new XElement("FeedbackUrl")
					{
						Value = url
					};
					xelement15.Add(content4);
				}
			}
			xelement.Add(xelement15);
			XDocument xdocument = new XDocument(new object[]
			{
				xelement
			});
			string editionFilePath = GetEditionFilePath(edition.Name);
			xdocument.Save(editionFilePath);
		}
	}
}
