/*
 * Reads and writes edition configuration XML kept under an "Editions" folder beside the executing
 * assembly, which holds one subfolder per edition (containing <name>.xml and its replacement
 * graphics) plus ActualEdition.xml naming the current edition. LoadEditionFromFile turns an
 * edition file into an Edition, and SaveEditionInFile writes the same sections back. The loader
 * recognises each section by its element name, so the two must stay in step. The lookup helpers
 * load an edition file and turn any failure into null, an empty string or false. The directory and
 * current-edition methods report errors through a dialog service when one is available.
 */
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
	public static class EditionHelper
	{
		/// <summary>
		/// Each access asks the service locator again, so the locator must be configured before any
		/// member that uses this property, ProductService or TextProvider runs.
		/// </summary>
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
		/// Each child's text becomes the object key. An IsHidden attribute that parses as a boolean
		/// becomes the flag; a missing or unparseable one (for example "yes") gives null, and
		/// SaveEditionInFile skips such entries on write.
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

		/// <summary>
		/// PlugInDll holds only a file name, which is resolved against the edition's own folder.
		/// For edition "Demo" and "Ext.dll" this gives &lt;assembly
		/// folder&gt;\Editions\Demo\Ext.dll. SaveEditionInFile strips the folder again, so the file
		/// stays relative.
		/// </summary>
		private static void AddPlugIns(IEnumerable<XElement> elements, Edition edition)
		{
			foreach (XElement element in elements)
			{
				string attributeValue = element.GetAttributeValue("PlugInName", null);
				string path = element.GetAttributeValue("PlugInDll", null);
				string attributeValue2 = element.GetAttributeValue("PlugInType", null);
				// A missing PlugInDll attribute passes null to Path.Combine, which throws
				// ArgumentNullException and aborts the whole load.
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
		/// An entry is added only if TextId, Language and TextValue are all present and non-empty;
		/// any other entry is silently dropped.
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
		/// Creates the main folder first and then the edition subfolder. Returns true on success.
		/// On any exception it returns false, and shows a message only when a dialog service is
		/// supplied. That message uses the localized text as a format string with the edition name
		/// as argument 0, followed by the exception text.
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
					string message = string.Format(TextProvider.GetText("Editions.SaveError.Message"), editionName) + Environment.NewLine + Environment.NewLine + ex.Message;
					string title = TextProvider.GetText("Editions.SaveError.Title");
					dialogService.ShowMessageBox(message, title, MessageBoxButton.OK, MessageBoxImage.Hand);
				}
			}
			return false;
		}

		private static string GetActualEditionFilePath()
		{
			return Path.Combine(GetMainEditionPath(), "ActualEdition.xml");
		}

		/// <summary>
		/// Both service calls run immediately, but Except is deferred and set-based. The
		/// subtraction therefore happens on enumeration, and duplicate order numbers appear once in
		/// the result.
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
		/// Falls back to defaultValue when the attribute is missing or is not "true"/"false" in any
		/// case. For example, IsEditable="1" with default true yields true.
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

		/// <summary>
		/// Gives the absolute path inside the edition folder, or null if either argument is null or
		/// empty.
		/// </summary>
		public static string GetChangedGraphicFullPath(string editionName, string fileName)
		{
			if (string.IsNullOrEmpty(editionName) || string.IsNullOrEmpty(fileName))
			{
				return null;
			}
			return Path.Combine(GetEditionDirectoryPath(editionName), fileName);
		}

		/// <summary>
		/// Gives a path relative to the assembly folder, for example "Editions\Demo\logo.png", and
		/// null under the same conditions as the full-path variant.
		/// </summary>
		public static string GetChangedGraphicRelativePath(string editionName, string fileName)
		{
			if (string.IsNullOrEmpty(editionName) || string.IsNullOrEmpty(fileName))
			{
				return null;
			}
			return Path.Combine("Editions", editionName, fileName);
		}

		/// <summary>
		/// editionRootPath, when given, is the full path of the file to read, not a folder;
		/// otherwise the default ActualEdition.xml is used. The result is the text content of the
		/// root element. Any failure clears AppSettings.ActualEdition, optionally shows a message
		/// and returns "". Failures include a missing file and malformed XML.
		/// </summary>
		public static string GetCurrentEditionName(IDialogService dialogService = null, string editionRootPath = null)
		{
			try
			{
				string editionFilePath = string.IsNullOrEmpty(editionRootPath) ? GetActualEditionFilePath() : editionRootPath;
				if (!File.Exists(editionFilePath))
				{
					// Throwing here routes a missing file through the same catch as a parse error,
					// so both clear the setting and report the same way.
					throw new FileNotFoundException(editionFilePath);
				}
				return XElement.Load(editionFilePath).Value;
			}
			catch (Exception ex)
			{
				AppSettings.ActualEdition = "";
				string message = TextProvider.GetText("Editions.LoadActualEditionError.Message") + Environment.NewLine + Environment.NewLine + ex.Message;
				string title = TextProvider.GetText("Editions.LoadActualEditionError.Title");
				if (dialogService != null)
				{
					dialogService.ShowMessageBox(message, title, MessageBoxButton.OK, MessageBoxImage.Hand);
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

		/// <summary>
		/// The quotes keep names with spaces together as one command-line argument: "Demo Ed"
		/// becomes "-Edition:Demo Ed" wrapped in quotes.
		/// </summary>
		public static string GetEditionStartArg(string editionName)
		{
			return "\"-Edition:" + editionName + "\"";
		}

		public static string GetMainEditionPath()
		{
			return Path.Combine(GetAssemblyLocation(), "Editions");
		}

		/// <summary>
		/// WPF pack URIs are returned unchanged; any other value is treated as relative to the
		/// assembly folder.
		/// </summary>
		public static string GetOriginalGraphicFullPath(string relativePath)
		{
			if (relativePath.StartsWith("pack://"))
			{
				return relativePath;
			}
			return Path.Combine(GetAssemblyLocation(), relativePath);
		}

		/// <summary>
		/// Returns null for an empty name and an empty string when the file cannot be loaded.
		/// Otherwise it returns the stored attribute, which is null when the attribute is absent.
		/// </summary>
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
			// The splash image is the replacement graphic registered under this text id. Without
			// one, the method returns null and the default splash is left to the caller.
			ReplaceGraphic replaceGraphic = edition.Graphics.FirstOrDefault((ReplaceGraphic graphic) => graphic.GraphicTextId == "Edition.Graphics.Ids.SplashScreen");
			if (replaceGraphic == null)
			{
				return null;
			}
			return Path.Combine(GetEditionDirectoryPath(editionName), replaceGraphic.ChangedGraphicFileName);
		}

		/// <summary>
		/// Returns false for an empty name, for any load failure, and when the attribute is absent,
		/// because the loader defaults it to false.
		/// </summary>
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
		/// Scalar attributes are read first. IsMlfbHiddenDefault, IsDeviceTypeHiddenDefault and
		/// IsEditable default to true, while the other flags default to false. The export template
		/// names and StatisticPrefix default to empty strings, and the remaining strings to null.
		/// With loadOnlyConfig the method returns after the attributes, and every collection is
		/// left empty.
		/// </summary>
		public static Edition LoadEditionFromFile(Stream editionStream, bool loadOnlyConfig = false)
		{
			Edition edition = new Edition();
			XElement editionElement = XElement.Load(editionStream);
			edition.Name = editionElement.GetAttributeValue("Name", null);
			edition.Author = editionElement.GetAttributeValue("Author", null);
			edition.Description = editionElement.GetAttributeValue("Description", null);
			edition.Version = editionElement.GetAttributeValue("Version", null);
			edition.InternalVersion = editionElement.GetAttributeValue("InternalVersion", null);
			edition.ModifiedDateTime = editionElement.GetAttributeValue("ModifiedDateTime", null);
			edition.IsMlfbHiddenDefault = GetBoolValue(editionElement, "IsMlfbHiddenDefault", true);
			edition.IsDeviceTypeHiddenDefault = GetBoolValue(editionElement, "IsDeviceTypeHiddenDefault", true);
			edition.IsEditable = GetBoolValue(editionElement, "IsEditable", true);
			edition.SplashScreenHeaderColor = editionElement.GetAttributeValue("SplashScreenHeaderColor", null);
			edition.HasExclusiveSettings = GetBoolValue(editionElement, "HasExclusiveSettings", false);
			edition.UseDevicePlaceholders = GetBoolValue(editionElement, "UseDevicePlaceholders", false);
			edition.UpdateVersionXmlUrl = editionElement.GetAttributeValue("UpdateVersionXmlUrl", null);
			edition.IsEghEdition = GetBoolValue(editionElement, "IsEghEdition", false);
			edition.ExportTemplateFileName = editionElement.GetAttributeValue("ExportTemplateFileName", string.Empty);
			edition.ExportPortraitTemplateFileName = editionElement.GetAttributeValue("ExportPortraitTemplateFileName", string.Empty);
			edition.StatisticPrefix = editionElement.GetAttributeValue("StatisticPrefix", string.Empty);
			// Clearing guarantees that the collections start empty, whatever the Edition
			// constructor may put in them.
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
			foreach (XElement sectionElement in editionElement.Elements())
			{
				// XName.ToString includes any namespace as "{ns}name", so only un-namespaced
				// sections match. Unknown sections are ignored, and a repeated section appends to
				// the same collection.
				switch (sectionElement.Name.ToString())
				{
				case "DeviceTypes":
					AddElements(sectionElement.Elements(), edition.DeviceTypes);
					break;
				case "Mlfbs":
					AddElements(sectionElement.Elements(), edition.Mlfbs);
					break;
				case "AppModules":
					AddElements(sectionElement.Elements(), edition.AppModules);
					break;
				// Graphics are added without checks, so a missing attribute leaves a null id or
				// file name in the entry.
				case "Graphics":
					foreach (XElement graphicElement in sectionElement.Elements())
					{
						string graphicTextId = graphicElement.GetAttributeValue("GraphicTextId", null);
						string changedGraphicFileName = graphicElement.GetAttributeValue("ChangedGraphicFileName", null);
						edition.Graphics.Add(new ReplaceGraphic(graphicTextId, changedGraphicFileName));
					}
					break;
				case "Contacts":
					foreach (XElement element in sectionElement.Elements())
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
					AddTexts(sectionElement.Elements(), edition.Texts);
					break;
				case "FeedbackTexts":
					AddTexts(sectionElement.Elements(), edition.FeedbackTexts);
					break;
				case "PlugIns":
					AddPlugIns(sectionElement.Elements(), edition);
					break;
				case "FeedbackUrls":
					AddFeedbackUrls(sectionElement.Elements(), edition);
					break;
				}
			}
			return edition;
		}

		/// <summary>
		/// Opens read-only with FileShare.Read, so other readers can share the file but writers are
		/// refused while it is parsed. The using block closes the file even when parsing throws.
		/// </summary>
		public static Edition LoadEditionFromFile(string editionFilePath, bool loadOnlyConfig = false)
		{
			Edition result;
			using (FileStream fileStream = File.Open(editionFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				result = LoadEditionFromFile(fileStream, loadOnlyConfig);
			}
			return result;
		}

		/// <summary>
		/// Writes &lt;ActualEdition&gt;name&lt;/ActualEdition&gt;, which GetCurrentEditionName
		/// reads back as the root element's value. In the error path dialogService is called
		/// without a null check, so callers need to pass one.
		/// </summary>
		public static void SaveActualEdition(string actualEdition, IDialogService dialogService)
		{
			try
			{
				XElement content = new XElement("ActualEdition", actualEdition);
				XDocument xdocument = new XDocument(new object[]
				{
					content
				});
				// XDocument.Save does not create missing folders, so the main folder has to exist
				// first.
				CreateMainEditionDirectory();
				xdocument.Save(GetActualEditionFilePath());
			}
			catch (Exception ex)
			{
				string message = TextProvider.GetText("Editions.SaveActualEditionError.Message") + Environment.NewLine + Environment.NewLine + ex.Message;
				string title = TextProvider.GetText("Editions.SaveActualEditionError.Title");
				dialogService.ShowMessageBox(message, title, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		/// <summary>
		/// Writes the sections in the shape LoadEditionFromFile reads. The target is &lt;main
		/// folder&gt;\&lt;Name&gt;\&lt;Name&gt;.xml, and the edition folder must already exist, for
		/// example via CreateMainEditionDirectoryAndEditionDirectory. Exceptions propagate to the
		/// caller. SetAttributeValue with null omits the attribute, so null strings read back as
		/// null or the loader's default.
		/// </summary>
		public static void SaveEditionInFile(Edition edition)
		{
			XElement editionElement = new XElement("Edition");
			editionElement.SetAttributeValue("Name", edition.Name);
			editionElement.SetAttributeValue("Author", edition.Author);
			editionElement.SetAttributeValue("Description", edition.Description);
			editionElement.SetAttributeValue("Version", edition.Version);
			editionElement.SetAttributeValue("InternalVersion", edition.InternalVersion);
			editionElement.SetAttributeValue("ModifiedDateTime", edition.ModifiedDateTime);
			editionElement.SetAttributeValue("IsMlfbHiddenDefault", edition.IsMlfbHiddenDefault);
			editionElement.SetAttributeValue("IsDeviceTypeHiddenDefault", edition.IsDeviceTypeHiddenDefault);
			editionElement.SetAttributeValue("IsEditable", edition.IsEditable);
			editionElement.SetAttributeValue("SplashScreenHeaderColor", edition.SplashScreenHeaderColor);
			editionElement.SetAttributeValue("HasExclusiveSettings", edition.HasExclusiveSettings);
			editionElement.SetAttributeValue("UseDevicePlaceholders", edition.UseDevicePlaceholders);
			editionElement.SetAttributeValue("UpdateVersionXmlUrl", edition.UpdateVersionXmlUrl);
			editionElement.SetAttributeValue("IsEghEdition", edition.IsEghEdition);
			editionElement.SetAttributeValue("ExportTemplateFileName", edition.ExportTemplateFileName);
			editionElement.SetAttributeValue("ExportPortraitTemplateFileName", edition.ExportPortraitTemplateFileName);
			editionElement.SetAttributeValue("StatisticPrefix", edition.StatisticPrefix);
			XElement deviceTypesElement = new XElement("DeviceTypes");
			using (IEnumerator<HideableBusinessObject> deviceTypeEnumerator = edition.DeviceTypes.GetEnumerator())
			{
				while (deviceTypeEnumerator.MoveNext())
				{
					HideableBusinessObject deviceType = deviceTypeEnumerator.Current;
					// Only entries with an explicit hidden flag are written. Entries with a null
					// flag are dropped and will be missing after a reload.
					if (deviceType.IsHidden != null)
					{
						XElement deviceTypeElement = new XElement("DeviceType", deviceType.Object);
						deviceTypeElement.SetAttributeValue("IsHidden", deviceType.IsHidden.Value);
						deviceTypesElement.Add(deviceTypeElement);
					}
				}
			}
			editionElement.Add(deviceTypesElement);
			XElement mlfbsElement = new XElement("Mlfbs");
			using (IEnumerator<HideableBusinessObject> mlfbEnumerator = edition.Mlfbs.GetEnumerator())
			{
				while (mlfbEnumerator.MoveNext())
				{
					HideableBusinessObject mlfb = mlfbEnumerator.Current;
					// Same rule as device types: order numbers without an explicit flag are not
					// persisted.
					if (mlfb.IsHidden != null)
					{
						XElement mlfbElement = new XElement("Mlfb", mlfb.Object);
						mlfbElement.SetAttributeValue("IsHidden", mlfb.IsHidden.Value);
						mlfbsElement.Add(mlfbElement);
					}
				}
			}
			editionElement.Add(mlfbsElement);
			XElement graphicsElement = new XElement("Graphics");
			using (IEnumerator<ReplaceGraphic> graphicEnumerator = edition.Graphics.GetEnumerator())
			{
				while (graphicEnumerator.MoveNext())
				{
					ReplaceGraphic rg = graphicEnumerator.Current;
					XElement graphicElement = new XElement("Graphic");
					graphicElement.SetAttributeValue("GraphicTextId", rg.GraphicTextId);
					graphicElement.SetAttributeValue("ChangedGraphicFileName", rg.ChangedGraphicFileName);
					graphicsElement.Add(graphicElement);
				}
			}
			editionElement.Add(graphicsElement);
			XElement textsElement = new XElement("Texts");
			using (IEnumerator<Translation> textEnumerator = edition.Texts.GetEnumerator())
			{
				while (textEnumerator.MoveNext())
				{
					Translation t = textEnumerator.Current;
					XElement textElement = new XElement("Text");
					textElement.SetAttributeValue("TextId", t.TextId);
					textElement.SetAttributeValue("Language", t.Language);
					textElement.SetAttributeValue("TextValue", t.TextValue);
					textsElement.Add(textElement);
				}
			}
			editionElement.Add(textsElement);
			XElement appModulesElement = new XElement("AppModules");
			using (IEnumerator<HideableBusinessObject> appModuleEnumerator = edition.AppModules.GetEnumerator())
			{
				while (appModuleEnumerator.MoveNext())
				{
					HideableBusinessObject appModule = appModuleEnumerator.Current;
					// App modules follow the same rule, so only explicitly flagged modules are
					// saved.
					if (appModule.IsHidden != null)
					{
						XElement appModuleElement = new XElement("AppModule", appModule.Object);
						appModuleElement.SetAttributeValue("IsHidden", appModule.IsHidden.Value);
						appModulesElement.Add(appModuleElement);
					}
				}
			}
			editionElement.Add(appModulesElement);
			XElement contactsElement = new XElement("Contacts");
			using (IEnumerator<Person.Person> contactEnumerator = edition.Contacts.GetEnumerator())
			{
				while (contactEnumerator.MoveNext())
				{
					Person.Person c = contactEnumerator.Current;
					XElement contactElement = new XElement("Contact");
					contactElement.SetAttributeValue("ContactName", c.Name);
					contactElement.SetAttributeValue("ContactEmail", c.EmailAddress);
					contactElement.SetAttributeValue("ContactDescription", c.Description);
					contactsElement.Add(contactElement);
				}
			}
			editionElement.Add(contactsElement);
			XElement feedbackTextsElement = new XElement("FeedbackTexts");
			using (IEnumerator<Translation> feedbackTextEnumerator = edition.FeedbackTexts.GetEnumerator())
			{
				while (feedbackTextEnumerator.MoveNext())
				{
					Translation ft = feedbackTextEnumerator.Current;
					// Feedback texts reuse the "Text" child name; the loader tells them apart by
					// the parent section name.
					XElement feedbackTextElement = new XElement("Text");
					feedbackTextElement.SetAttributeValue("TextId", ft.TextId);
					feedbackTextElement.SetAttributeValue("Language", ft.Language);
					feedbackTextElement.SetAttributeValue("TextValue", ft.TextValue);
					feedbackTextsElement.Add(feedbackTextElement);
				}
			}
			editionElement.Add(feedbackTextsElement);
			XElement plugInsElement = new XElement("PlugIns");
			using (IEnumerator<PlugIn> plugInEnumerator = edition.PlugIns.GetEnumerator())
			{
				while (plugInEnumerator.MoveNext())
				{
					PlugIn p = plugInEnumerator.Current;
					XElement plugInElement = new XElement("PlugIn");
					plugInElement.SetAttributeValue("PlugInName", p.Name);
					// FileInfo.Name keeps only the file name, for example
					// C:\App\Editions\Demo\Ext.dll becomes Ext.dll. AddPlugIns rejoins it to the
					// edition folder on load.
					System.IO.FileInfo fileInfo = new System.IO.FileInfo(p.DllPath);
					plugInElement.SetAttributeValue("PlugInDll", fileInfo.Name);
					plugInElement.SetAttributeValue("PlugInType", p.Type);
					plugInsElement.Add(plugInElement);
				}
			}
			editionElement.Add(plugInsElement);
			XElement feedbackUrlsElement = new XElement("FeedbackUrls");
			using (IEnumerator<string> feedbackUrlEnumerator = edition.FeedbackUrls.GetEnumerator())
			{
				while (feedbackUrlEnumerator.MoveNext())
				{
					string url = feedbackUrlEnumerator.Current;
					// Each URL is stored as element text, which AddFeedbackUrls reads back through
					// Value.
					XElement feedbackUrlElement = new XElement("FeedbackUrl")
					{
						Value = url
					};
					feedbackUrlsElement.Add(feedbackUrlElement);
				}
			}
			editionElement.Add(feedbackUrlsElement);
			XDocument xdocument = new XDocument(new object[]
			{
				editionElement
			});
			// An existing file at this path is overwritten.
			string editionFilePath = GetEditionFilePath(edition.Name);
			xdocument.Save(editionFilePath);
		}
	}
}
