/*
 * Assembles finished Stimulsoft reports and sends them to their output. Template sections such as
 * the title page and disclaimer are rendered through ReportCreator, and their rendered pages and
 * bookmarks are spliced into a main report. Text and image components are then filled in by
 * matching their TagValue string, so templates must tag every field these methods write. Other
 * methods choose which graph objects to print: slots and racks are widened to their parent device,
 * and projects are expanded into their sorted subtree. Export then routes the report to a PDF
 * file, PDF stream, printer, XPS or Word file according to PrintOptions.TargetFormat.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Prism.SelectionTool.Printing.PrintObjects;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.SelectionTool.Printing.ValueObjects;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Printing;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.State;
using Cyravex.Windows;
using ImageEncoder = Cyravex.Windows.ImageEncoders;
using ExportFormat = Cyravex.Windows.ImageExportFormats;
using LogoPrintObject = Cyravex.Base.Prism.SelectionTool.Printing.Constants.LogoPrintObject;

namespace Cyravex.Base.Prism.SelectionTool.Printing.Utility
{
    /// <summary>
    /// Holds no state apart from a constant. Every method works on the objects passed in, or on
    /// services fetched from ServiceLocator.Current when the call is made.
    /// </summary>
    public static class PrintingHelper
    {
        public const int SynchronizationDepth = 5;

        /// <summary>
        /// Renders the disclaimer template into a separate report and appends its pages to the end
        /// of mainReport. The children of that report's bookmark are added after mainReport's
        /// existing bookmarks.
        /// </summary>
        public static void AddDisclaimer(StiReport mainReport, IConfiguration configuration, ITextAppComponent textAppComponent, ISolutionGraph solutionGraph, IProductService productService, IGraphicService graphicService)
        {
            DisclaimerPrintObject printObject = new DisclaimerPrintObject(textAppComponent, solutionGraph);
            string path = GetTemplatePath(configuration, "DisclaimerPrintData");
            StiReport report = ReportCreator.Create(new PrintData(printObject, "DisclaimerPrintData", path), productService, graphicService);
            report.Bookmark.Text = textAppComponent.GetText("Ipt.App.Information.WarrantyAndLiability.Header");
            mainReport.RenderedPages.AddRange(report.RenderedPages);
            mainReport.Bookmark.Bookmarks.AddRange(report.Bookmark.Bookmarks);
        }

        /// <summary>
        /// Writes the localized prefix, a space and today's date in the current culture's short
        /// date pattern ("d") into each text component tagged "ExportDate" on every rendered page.
        /// </summary>
        public static void AddExportDate(StiReport mainReport, ITextAppComponent textAppComponent)
        {
            string exportString = textAppComponent.GetText("PDF.EXP.Date");
            foreach (StiPage page in mainReport.RenderedPages)
            {
                // A tagged component that is not StiText becomes null through the as-cast, and the
                // null check below skips it.
                IEnumerable<StiText> components = page.GetComponents().Cast<StiComponent>().Where(comp => comp.TagValue != null && comp.TagValue.ToString() == "ExportDate").Select(comp => comp as StiText);
                foreach (StiText component in components)
                {
                    if (component != null)
                    {
                        component.Text.Value = exportString + " " + DateTime.Today.ToString("d");
                    }
                }
            }
        }

        /// <summary>
        /// Numbers text components tagged "Header" in a single sequence across the whole report, in
        /// page order and then component order. They read "1. Intro", "2. Setup" and so on. Empty
        /// headers are skipped and use up no number. Running this twice adds a second prefix,
        /// giving "1. 1. Intro".
        /// </summary>
        public static void AddHeaderNumbers(StiReport mainReport)
        {
            int index = 1;
            foreach (StiPage page in mainReport.RenderedPages)
            {
                foreach (StiComponent component in page.GetComponents())
                {
                    StiText textComponent = component as StiText;
                    // The null-conditional gives null for components that are not StiText, so one
                    // check drops both those components and empty texts.
                    if (string.IsNullOrEmpty(textComponent?.Text.Value))
                    {
                        continue;
                    }

                    if (component.TagValue == null || component.TagValue.ToString() != "Header")
                    {
                        continue;
                    }
                    textComponent.Text.Value = index.ToString() + ". " + textComponent.Text.Value;
                    index++;
                }
            }
        }

        /// <summary>
        /// With the default onlyFillEmptyTextFields of false, every StiText tagged "PageName" on
        /// the rendered pages receives name. Tagged components that are not text are skipped.
        /// </summary>
        private static void AddPageNames(StiReport mainReport, string name, bool onlyFillEmptyTextFields = false)
        {
            foreach (StiPage? page in mainReport.RenderedPages)
            {
                IEnumerable<StiText?> components = page.GetComponents().Cast<StiComponent>().Where(comp => comp.TagValue != null && comp.TagValue.ToString() == "PageName").Select(comp => comp as StiText);
                foreach (StiText? component in components)
                {
                    if (component == null)
                    {
                        continue;
                    }

                    if (!onlyFillEmptyTextFields || !string.IsNullOrEmpty(component.Text.Value))
                    {
                        component.Text.Value = name;
                    }
                }
            }
        }

        /// <summary>
        /// Does the same stamping over PartialReport.Pages instead of RenderedPages, and always
        /// overwrites every tagged text field.
        /// </summary>
        public static void AddPageNames(PartialReport mainReport, string name)
        {
            foreach (StiPage page in mainReport.Pages)
            {
                IEnumerable<StiText?> components = page.GetComponents().Cast<StiComponent>().Where(comp => comp.TagValue != null && comp.TagValue.ToString() == "PageName").Select(comp => comp as StiText);
                foreach (StiText? component in components)
                {
                    if (component == null)
                    {
                        continue;
                    }

                    component.Text.Value = name;
                }
            }
        }

        /// <summary>
        /// Writes label, page number, "of" text and total into text components tagged "Page". For
        /// the 3rd of 10 pages the result is label + " 3 " + of + " 10". pageCount is read once at
        /// the start, so this must run after all pages, including the title page, have been
        /// inserted.
        /// </summary>
        public static void AddPageNumbers(StiReport mainReport, ITextAppComponent textAppComponent)
        {
            string exportString = textAppComponent.GetText("PDF.EXP.DIS8");
            string fromString = textAppComponent.GetText("PDF.EXP.From");
            int pageNumber = 1;
            int pageCount = mainReport.RenderedPages.Count;
            foreach (StiPage page in mainReport.RenderedPages)
            {
                IEnumerable<StiText> components = page.GetComponents().Cast<StiComponent>().Where(comp => comp.TagValue != null && comp.TagValue.ToString() == "Page").Select(comp => comp as StiText);
                foreach (StiText? component in components)
                {
                    if (component != null)
                    {
                        component.Text.Value = exportString + " " + pageNumber + " " + fromString + " " + pageCount ;
                    }
                }
                // The counter advances once per page and not per component, so several "Page"
                // fields on one page show the same number.
                pageNumber++;
            }
        }

        /// <summary>
        /// Appends the pages of each collection in Item1 to the end of mainReport.RenderedPages,
        /// keeping the list order.
        /// </summary>
        public static void AddPages(Tuple<List<StiPagesCollection>, List<StiBookmark>> pagesAndBookmarks, StiReport mainReport)
        {
            foreach (StiPagesCollection report in pagesAndBookmarks.Item1)
            {
                mainReport.RenderedPages.AddRange(report);
            }
        }

        /// <summary>
        /// Writes name into every StiText tagged "ReportName". SetReportName calls this after it
        /// has settled printOptions.ReportName.
        /// </summary>
        private static void AddReportName(StiReport mainReport, string name)
        {
            foreach (StiPage page in mainReport.RenderedPages)
            {
                IEnumerable<StiText> components = page.GetComponents().Cast<StiComponent>().Where(comp => comp.TagValue != null && comp.TagValue.ToString() == "ReportName").Select(comp => comp as StiText);
                foreach (StiText? component in components)
                {
                    if (component != null)
                    {
                        component.Text.Value = name;
                    }
                }
            }
        }
        
        /// <summary>
        /// Fills each image component tagged "SiemensLogo" on every rendered page with a 96 dpi PNG
        /// export of the logo graphic.
        /// </summary>
        public static void AddSiemensLogo(StiReport report, IGraphicPresenterService graphicPresenterService)
        {
            foreach (StiPage page in report.RenderedPages)
            {
                foreach (StiImage image in page.GetComponents().OfType<StiImage>())
                {
                    if (image.TagValue is null || image.TagValue.ToString() != "SiemensLogo")
                    {
                        continue;
                    }

                    // The graphic is exported again for each matching image, so every image gets
                    // its own Image object backed by its own stream.
                    byte[] data = (byte[])graphicPresenterService.GetGraphicPresenter("Siemens-Logo", "Direct").ExportImage(ImageEncoder.PngImage, ExportFormat.Original, 96);
                    image.Image = CreateImage(data);
                }
            }
        }

        public static void AddTitle(StiReport mainReport, IConfiguration configuration, ITextAppComponent textAppComponent, PrintOptions printOptions,
            ISolutionGraph graph, IProductService productService, IGraphicService graphicService)
        {
            // CreateTitle must run before the object initializer below, because it may shorten
            // printOptions.ReportName, and that shortened value becomes SubTitleText.
            string titleText = CreateTitle(graph.GetSolution(), textAppComponent, printOptions);
            TitlePrintData printObject =
                new TitlePrintData(printOptions, ServiceLocator.Current.GetInstance<IGraphicPresenterService>()) {TitleText = titleText, SubTitleText = printOptions.ReportName};

            // When an edition is enabled, the current edition name replaces the report name as the
            // subtitle.
            if (ServiceLocator.Current.GetInstance<IEditionsService>().IsSomeEditionEnable)
            {
                string currentEdition = ServiceLocator.Current.GetInstance<IAppSettings>().ActualEdition;
                printObject.SubTitleText = currentEdition;
            }

            string path = GetTemplatePath(configuration, "TitlePageTemplate"); 
            StiReport report = ReportCreator.Create(new PrintData(printObject, "TitlePrintData", path), productService, graphicService);
           
            report.Bookmark.Text = textAppComponent.GetText("PDF.EXP.Pdftitle");
            
            // Reversing the pages and inserting each at index 0 puts them at the front in their
            // original order. Title pages A,B are reversed to B,A; inserting B and then A yields
            // A,B followed by the existing pages.
            List<StiPage> pages = report.RenderedPages.ToList();
            pages.Reverse();
            foreach (StiPage page in pages)
            {
                mainReport.RenderedPages.Insert(0, page);
            }
            // Bookmarks are inserted at index 0 without being reversed, so when there are several,
            // the last one ends up first.
            foreach (StiBookmark bookmark in report.Bookmark.Bookmarks)
            {
                mainReport.Bookmark.Bookmarks.Insert(0, bookmark);
            }
        }

        /// <summary>
        /// Returns the localized default title when ReportName starts with it, trimming ReportName
        /// as a side effect. Otherwise it returns the author text, or an empty string when there is
        /// no solution. ReportName must be non-null, because StartsWith is called on it.
        /// </summary>
        private static string CreateTitle(Solution solution, ITextAppComponent textAppComponent, PrintOptions printOptions)
        {
            string defaultReportTitle = textAppComponent.GetText("Information.FileName.Topic");
            if (printOptions.ReportName.StartsWith(defaultReportTitle))
            {
                // Removes the default title plus one more character (taken to be a separator) from
                // ReportName, so ReportName becomes only the remainder. Example: default "Report",
                // name "Report Plant A" leaves "Plant A". Only the leading prefix is removed. A
                // name equal to the default title with nothing after it becomes empty.
                printOptions.ReportName = printOptions.ReportName.Length > defaultReportTitle.Length
                    ? printOptions.ReportName.Substring(defaultReportTitle.Length + 1)
                    : string.Empty;
                return defaultReportTitle;
            }
            else
            {
                if (solution == null)
                {
                    return string.Empty;
                }
                return textAppComponent.GetText("PDF.EXP.Author");
            }
        }

        private static Image CreateImage(byte[] data)
        {
            // The stream stays open for the image's lifetime, as Image.FromStream requires.
            MemoryStream stream = new MemoryStream(data);
            return Image.FromStream(stream);
        }

        /// <summary>
        /// Returns a LogoPrintObject that holds a delegate. The 96 dpi PNG is exported only when
        /// that delegate is invoked, using a thumbnail presenter that is created once here and
        /// captured.
        /// </summary>
        public static LogoPrintObject CreateLogoPrintObject(IProductService productService, IGraphicService graphicService)
        {
            GraphicMetaInfos metaInfos = new GraphicMetaInfos(graphicService, productService, ImageTypes.Thumbnail);
            IGraphicPresenterArea presenter = GraphicPresenterFactory.GetGraphicPresenter("Siemens-Logo", metaInfos);
            return new LogoPrintObject(() => (byte[]) presenter.ExportImage(ImageEncoder.PngImage, ExportFormat.Original, 96));
        }
        
        // This needs to independent of the "real" state of the app as it is also used to select the internal root when exporting the order list.
        public static IEnumerable<Identifiable> CreatePrintingObjects(ISolutionGraph solutionGraph, IEnumerable<IIdentifiable<string>> identifiables, IProjectTreeSortChildrenService projectTreeSortChildrenService)
        {
            // Only slots, racks, devices and projects contribute entries. An identifiable of any
            // other type adds nothing.
            List<Identifiable> printingObjects = new List<Identifiable>();

            foreach (IIdentifiable<string> identifiable in identifiables)
            {
                // A slot or rack is replaced by its parent device, and is dropped when no parent
                // device is found.
                if (identifiable is Slot slot)
                {
                    Device parentDevice = solutionGraph.GetParent<Device>(slot);

                    if (null != parentDevice)
                    {
                        printingObjects.Add(parentDevice);
                    }
                }
                else if (identifiable is Rack rack)
                {
                    Device parentDevice = solutionGraph.GetParent<Device>(rack);

                    if (null != parentDevice)
                    {
                        printingObjects.Add(parentDevice);
                    }
                }
                else if (identifiable is Device device)
                {
                    printingObjects.Add(device);
                }
                else if (identifiable is Project project)
                {
                    // A project contributes itself, followed by its sorted descendant devices and
                    // subprojects.
                    printingObjects.AddRange(GetChildrenIdentifiables(project, solutionGraph, projectTreeSortChildrenService));
                }
            }
            
            // Removes duplicates using Identifiable's equality, for example when two slots of the
            // same device both produced that device.
            return printingObjects.Distinct();
        }

        /// <summary>
        /// File formats are written to TargetPath. Stream exports a PDF into a new MemoryStream,
        /// rewinds it to position 0 so readers start at the beginning, and hands it over through
        /// TargetStream without disposing it. Any other format throws ArgumentOutOfRangeException.
        /// </summary>
        public static void Export(PrintOptions printOptions, StiReport mainReport)
        {
            switch (printOptions.TargetFormat)
            {
                case PrintFormats.Pdf:   
                    StiPdfExportSettings pdfExportSettings = PdfSettings();
                    mainReport.ExportDocument(StiExportFormat.Pdf, printOptions.TargetPath, pdfExportSettings);
                    break;
                case PrintFormats.Stream:
                    StiPdfExportSettings streamExportSettings = StreamSettings();
                    MemoryStream stream = new MemoryStream();
                    mainReport.ExportDocument(StiExportFormat.Pdf, stream, streamExportSettings);
                    stream.Position = 0;
                    printOptions.TargetStream = stream;
                    break;
                case PrintFormats.Printer:
                    PrintReport(mainReport);
                    break;
                case PrintFormats.Xps:
                    StiXpsExportSettings xpsExportSettings = XpsSettings();
                    mainReport.ExportDocument(StiExportFormat.Xps, printOptions.TargetPath, xpsExportSettings);
                    break;
                case PrintFormats.Docx:
                    // Building the Docx settings also shrinks the fonts of the report itself, so a
                    // Word export leaves mainReport changed.
                    StiWord2007ExportSettings docxSettings = GetDocxSettings(mainReport);
                    mainReport.ExportDocument(StiExportFormat.Word2007, printOptions.TargetPath, docxSettings);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Uses the same switch as Export but awaits the Stimulsoft async exports. The Printer case
        /// still runs PrintReport synchronously on the calling thread.
        /// </summary>
        public static async Task ExportAsync(PrintOptions printOptions, StiReport mainReport)
        {
            switch (printOptions.TargetFormat)
            {
                case PrintFormats.Pdf:   
                    StiPdfExportSettings pdfExportSettings = PdfSettings();
                    await mainReport.ExportDocumentAsync(StiExportFormat.Pdf, printOptions.TargetPath, pdfExportSettings);
                    break;
                case PrintFormats.Stream:
                    StiPdfExportSettings streamExportSettings = StreamSettings();
                    MemoryStream stream = new MemoryStream();
                    await mainReport.ExportDocumentAsync(StiExportFormat.Pdf, stream, streamExportSettings);
                    stream.Position = 0;
                    printOptions.TargetStream = stream;
                    break;
                case PrintFormats.Printer:
                    PrintReport(mainReport);
                    break;
                case PrintFormats.Xps:
                    StiXpsExportSettings xpsExportSettings = XpsSettings();
                    await mainReport.ExportDocumentAsync(StiExportFormat.Xps, printOptions.TargetPath, xpsExportSettings);
                    break;
                case PrintFormats.Docx:
                    StiWord2007ExportSettings docxSettings = GetDocxSettings(mainReport);
                    await mainReport.ExportDocumentAsync(StiExportFormat.Word2007, printOptions.TargetPath, docxSettings);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Lowers every text font by 1.5 units before returning the settings. The image quality and
        /// 250 dpi resolution match the PDF and XPS settings.
        /// </summary>
        private static StiWord2007ExportSettings GetDocxSettings(StiReport mainReport)
        {
            ReduceFontSize(mainReport);
            return new StiWord2007ExportSettings
            {
                ImageQuality = 1,
                ImageResolution = 250,
                UsePageHeadersAndFooters = true
            };
        }

        private static StiXpsExportSettings XpsSettings()
        {
            return new StiXpsExportSettings
            {
                ImageQuality = 1,
                ImageResolution = 250
            };
        }

        /// <summary>
        /// Marks the report as rendered and not needing compilation, so Print uses the existing
        /// RenderedPages rather than building the report again.
        /// </summary>
        private static void PrintReport(StiReport mainReport)
        {
            mainReport.NeedsCompiling = false;
            mainReport.IsRendered = true;
            // The handler is attached to a static global event only for the duration of this print
            // and then removed. If it stayed attached, it would also fire for every later print.
            StiOptions.Engine.GlobalEvents.ReportPrinting += ReportPrinting;
            mainReport.Print(true);
            StiOptions.Engine.GlobalEvents.ReportPrinting -= ReportPrinting;
        }
        
        /// <summary>
        /// Same values as PdfSettings; this is used for the in-memory PDF export.
        /// </summary>
        private static StiPdfExportSettings StreamSettings()
        {
            return new StiPdfExportSettings
            {
                ImageQuality = 1,
                ImageResolution = 250,
                ImageResolutionMode = StiImageResolutionMode.Auto
            };
        }
        
        private static StiPdfExportSettings PdfSettings()
        {
            return new StiPdfExportSettings
            {
                ImageQuality = 1,
                ImageResolutionMode = StiImageResolutionMode.Auto,
                ImageResolution = 250
            };
        }
        
        /// <summary>
        /// Walks the project depth-first: the project itself first, then its children in the order
        /// GetSortedChildren returns them. Each subproject is expanded in place before its next
        /// sibling, and children of other types are skipped. With project P holding device D1,
        /// subproject Q holding D2, and device D3, the result is P, D1, Q, D2, D3.
        /// </summary>
        private static IEnumerable<Identifiable> GetChildrenIdentifiables(Project directProject, ISolutionGraph solutionGraph, IProjectTreeSortChildrenService projectTreeSortChildrenService)
        {
            List<Identifiable> identifiables = new List<Identifiable>{directProject};
            foreach (Identifiable identifiable in projectTreeSortChildrenService.GetSortedChildren(solutionGraph, directProject).ToList())
            {
                if (identifiable is Device device)
                {
                    identifiables.Add(device);
                }
                else if (identifiable is Project project)
                {
                    identifiables.AddRange(GetChildrenIdentifiables(project, solutionGraph, projectTreeSortChildrenService));
                }
            }
            return identifiables;
        }
        
        /// <summary>
        /// Builds BaseDirectory\DataFolderPath\pathRelativeToData. If DataFolderPath is rooted,
        /// Path.Combine drops the base directory.
        /// </summary>
        private static string GetDataPath(IConfiguration configuration, string pathRelativeToData)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configuration.DataFolderPath, pathRelativeToData);
        }

        /// <summary>
        /// Produces "Name (ProjectName)", for example "CPU1 (Line A)", or only the device name when
        /// no project is found.
        /// </summary>
        public static string GetIdentifiableText(Device device, ISolutionGraph solutionGraph)
        {
            Project parentProject = solutionGraph.GetProject(device);
            return device.Name + (parentProject != null ? " (" + parentProject.Name + ")" : string.Empty);
        }
        
        /// <summary>
        /// When the state machine is in a SelectionState, its selected objects are printed.
        /// Otherwise the whole solution root is printed, except when the application state's
        /// "BackgroundAppModule" property equals "OrderList", which yields an empty result.
        /// </summary>
        public static IEnumerable<Identifiable> GetPrintingIdentifiables(ISolutionGraph solutionGraph, IStateMachineClient stateMachineClient,
            IStateMachineClientApplication stateMachineClientApplication, IProjectTreeSortChildrenService projectTreeSortChildrenService)
        {
            SelectionState selectionState = stateMachineClient.GetCurrentState() as SelectionState;

            if(null == selectionState)
            {
                Solution root = solutionGraph.GetSolution();
                // The empty property pattern matches any non-null state and binds it to
                // currentState.
                if (stateMachineClientApplication.GetCurrentState() is { } currentState)
                {
                    object backgroundModule = currentState.GetProperty("BackgroundAppModule");
                    if (backgroundModule is not null)
                    {
                        // Equals is called on the stored property object, so the result depends on
                        // that object comparing equal to the string "OrderList".
                        return backgroundModule.Equals("OrderList")
                            ? Enumerable.Empty<Identifiable>()
                            : CreatePrintingObjects(solutionGraph, Enumerable.Repeat(root, 1), projectTreeSortChildrenService);
                    }
                }
                return CreatePrintingObjects(solutionGraph, Enumerable.Repeat(root, 1), projectTreeSortChildrenService);
            }
            
            IEnumerable<IIdentifiable<string>> identifiables = selectionState.SelectedObjects;

            return CreatePrintingObjects(solutionGraph, identifiables, projectTreeSortChildrenService);
        }
        
        /// <summary>
        /// For example, "TitlePageTemplate" becomes
        /// BaseDirectory\DataFolderPath\Printing\Templates\TitlePageTemplate.dll.
        /// </summary>
        public static string GetTemplatePath(IConfiguration configuration, string templateName)
        {
            return GetDataPath(configuration, "Printing\\Templates\\" + templateName + ".dll");
        }

        private static void ReduceFontSize(StiReport mainReport)
        {
            foreach (StiPage page in mainReport.RenderedPages)
            {
                foreach (StiComponent component in page.GetComponents())
                {
                    ReduceFontSize(component);
                }
            }
        }

        /// <summary>
        /// Each text component gets a new font 1.5 units smaller, keeping its family, style, unit
        /// and charset. Containers are walked recursively, and other components are left as they
        /// are. A font of size 1.5 or less would give a non-positive size, which the Font
        /// constructor rejects with an ArgumentException.
        /// </summary>
        private static void ReduceFontSize(StiComponent component)
        {
            if (component is StiText text)
            {
                text.Font = new Font(text.Font.FontFamily, text.Font.Size - 1.5f, text.Font.Style, text.Font.Unit, text.Font.GdiCharSet);
            }
            else if (component is StiContainer container)
            {
                foreach (StiComponent containedComponent in container.Components)
                {
                    ReduceFontSize(containedComponent);
                }
            }
        }

        /// <summary>
        /// Runs when printing starts. It resolves the pop-up service at that moment and stops the
        /// waiting pop-up when a service instance is returned.
        /// </summary>
        private static void ReportPrinting(object sender, EventArgs e)
        {
            IInfoWaitingPopUpService infoWaitingPopUpService = ServiceLocator.Current.GetInstance<IInfoWaitingPopUpService>();
            infoWaitingPopUpService?.StopWaitingPopUp();
        }
        
        /// <summary>
        /// Overwrites ReportName with the localized application name.
        /// </summary>
        private static void SetDefaultReportName(PrintOptions printOptions, ITextAppComponent textAppComponent)
        {
            printOptions.ReportName = textAppComponent.GetText("APP.Name");
        }
        
        /// <summary>
        /// An explicit PageName takes priority. Otherwise the solution's project title is used,
        /// falling back to the solution name when the title is null or empty. The private overload
        /// runs with its default, so every tagged field is overwritten.
        /// </summary>
        public static void SetPageNames(StiReport mainReport, PrintOptions options, ISolutionGraph graph)
        {
                if (options.PageName != null)
                {
                    AddPageNames(mainReport, options.PageName);
                }
                else
                {
                    Solution solution = graph.GetSolution();
                    string projectName = string.IsNullOrEmpty(solution.ProjectTitle) ? solution.Name : solution.ProjectTitle;
                    AddPageNames(mainReport, projectName);
                }
        }

        /// <summary>
        /// Sets ReportName only when it is null. It takes the first Solution among
        /// RootIdentifiables, using its project title or else its name. When there are no roots or
        /// none is a Solution, it uses the localized "Cart" text. An existing name, even an empty
        /// one, is kept and then written into the tagged fields.
        /// </summary>
        public static void SetReportName(StiReport report, PrintOptions printOptions,
            IReadOnlyCollection<IPrintProvider> printProviders, ITextAppComponent textAppComponent)
        {
            if (printOptions.ReportName == null)
            {
                Solution? root = printOptions.RootIdentifiables?.OfType<Solution>().FirstOrDefault();
                if (root == null)
                {
                    printOptions.ReportName = textAppComponent.GetText("Cart");
                }
                else
                {
                    printOptions.ReportName = string.IsNullOrEmpty(root.ProjectTitle) ? root.Name : root.ProjectTitle;
                }
            }

            AddReportName(report, printOptions.ReportName);
        }

        /// <summary>
        /// Calls the main overload with an empty provider list.
        /// </summary>
        internal static void SetReportName(StiReport report, PrintOptions printOptions, ITextAppComponent textAppComponent)
        {
            SetReportName(report, printOptions, Array.Empty<IPrintProvider>(), textAppComponent);
        }
    }
}
