/*
 * Builds one combined Stimulsoft report for a set of identifiables from the partial reports that
 * the print providers and plugins produce. ExportAsync first calls CreatePagesAndBookmarksAsync,
 * which creates the shared BookmarkCollector and ReportPageHelper and then fills them in a fixed
 * order: plugin results, fixed providers, single providers, multi providers and the disclaimer.
 * Each step loads a template, registers its data objects, renders it and hands the pages and
 * bookmarks to those two helpers. ExportAsync then adds chapters, page numbers, an optional index,
 * logo, title, page names and export date before exporting. A cancellation seen between steps ends
 * the run silently and nothing is exported.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Base.Prism.SelectionTool.Printing.Constants;
using Cyravex.Base.Prism.SelectionTool.Printing.Helpers;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.Printing;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.SelectionTool.Printing.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Windows;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Units;

namespace Cyravex.Base.Prism.SelectionTool.Printing
{
    /// <summary>
    /// Bundles global-warming-potential results for devices and for the project with the localized
    /// header texts and header logo bytes that go with them.
    /// </summary>
    public class SustainabilityData
    {
        public IEnumerable<Cyravex.Base.SelectionTool.Services.Sustainability.DeviceGlobalWarmingPotential> Devices { get; set; }
        public Cyravex.Base.SelectionTool.Services.Sustainability.ProjectGlobalWarmingPotential Project { get; set; }
        /// <summary>
        /// Titles is init-only, so unlike the other properties it can be set only when the object
        /// is constructed or in an object initializer.
        /// </summary>
        public Cyravex.Base.SelectionTool.Services.Sustainability.GlobalWarmingPotentialTitles Titles { get; init; }
        public string GlobalWarmingPotentialHeader { get; set; }
        public string ProjectGlobalWarmingPotentialHeader { get; set; }
        public string ArticlesGlobalWarmingPotentialHeader { get; set; }
        public string ArticleNumberHeader { get; set; }
        public string DescriptionHeader { get; set; }
        public string QuantityHeader { get; set; }
        public byte[] HeaderLogoBytes { get; set; }
    }
}

namespace Cyravex.Base.Prism.SelectionTool.Printing
{
    internal class TstReport
    {
       /// <summary>
       /// Pairs one plugin result with the absolute path of its template, the plugin's Sorting
       /// value (used as the page priority) and the plugin's designer flag.
       /// </summary>
       private sealed class PluginResult
       {
          public PluginResult(
             IReportResult result,
             string fullTemplatePath,
             int priority,
             bool shouldShowDesigner = false )
          {
             Result = result;
             Priority = priority;
             FullTemplatePath = fullTemplatePath;
             ShouldShowDesigner = shouldShowDesigner;
          }

          public string FullTemplatePath { get; }

          public int Priority { get; }

          public IReportResult Result { get; }

          public bool ShouldShowDesigner { get; }
       }

       private readonly GraphAccessorFactory _accessorFactory;
       private readonly IConfiguration _configuration;
       private readonly IGraphicService _graphicService;
       private readonly IGraphAccessorServices _accessorServices;
       private readonly IGraphicPresenterService _graphicPresenterService;
       private readonly CultureInfo _culture;
       private readonly Cyravex.Business.SelectionTool.Model.ISolutionGraph _graph;
       private readonly IReadOnlyList<Identifiable>      _identifiables;
       private readonly IInfoWaitingPopUpService         _infoWaitingPopUpService;
       private readonly PrintOptions                     _options;
       private readonly IList<PluginOverridePrintProvider> _overrides;
       private readonly IReadOnlyList<IPrintProvider>    _providers;
       private readonly ITextAppComponent                _textAppComponent;
       /// <summary>
       /// These two fields are not readonly because CreatePagesAndBookmarksAsync replaces them on
       /// every run; they are null until then, so every Collect method depends on that call having
       /// happened first.
       /// </summary>
       private          BookmarkCollector  _bookmarkCollector;
       private          ReportPageHelper    _reportPageHelper;

       public TstReport(
          IEnumerable<Business.SelectionTool.Model.Identifiable> identifiables,
          IEnumerable<IPrintProvider>             providers,
          CultureInfo                             culture,
          PrintOptions                            options,
          ITextAppComponent                       textAppComponent,
          IInfoWaitingPopUpService                infoWaitingPopUpService,
          Business.SelectionTool.Model.ISolutionGraph graph,
          IGraphAccessorServices                  accessorServices,
          IGraphicPresenterService                graphicPresenterService,
          GraphAccessorFactory                    accessorFactory,
          IList<PluginOverridePrintProvider>      overrides,
          IConfiguration                          configuration,
          IGraphicService                         graphicService )
       {
          // Both sequences are copied into lists so that every collection step enumerates the same
          // items and does not re-run a lazy query.
          _identifiables           = identifiables.ToList();
          _providers               = providers.ToList();
          _culture                 = culture;
          _options                 = options;
          _textAppComponent        = textAppComponent;
          _infoWaitingPopUpService = infoWaitingPopUpService;
          _graph                   = graph;
          _accessorServices        = accessorServices;
          _graphicPresenterService = graphicPresenterService;
          _accessorFactory         = accessorFactory;
          _overrides               = overrides;
          _configuration           = configuration;
          _graphicService          = graphicService;
       }

       /// <summary>
       /// The disclaimer goes in as additional pages that are not tied to any identifiable.
       /// </summary>
       private void CollectDisclaimerResults()
       {
          var report = CreateDisclaimerReport();
          _reportPageHelper.CollectAdditionalPages( report );
          _bookmarkCollector.Collect( report );
       }

       /// <summary>
       /// ExportAsync calls this only after chapters and page numbers have been added and before
       /// the pages are copied into the final report, so the index pages still reach the output.
       /// </summary>
       private void CollectIndexResults()
       {
          var report = CreateIndexReport();
          _reportPageHelper.CollectAdditionalPages( report );
          _bookmarkCollector.Collect( report );
       }

       /// <summary>
       /// Fixed-content providers are asked with an empty sequence because their content does not
       /// depend on the selected identifiables; each capable provider contributes one partial
       /// report.
       /// </summary>
       private async Task CollectFixedResults( CancellationToken token )
       {
          var fixedPrintProviders = _providers.OfType<IFixedContentPrintProvider>().ToList();
          if ( !fixedPrintProviders.Any() )
             return;

          foreach ( var provider in fixedPrintProviders.Where( p => p.CanPrint( Enumerable.Empty<object>() ) ) )
          {
             if ( token.IsCancellationRequested )
                return;

             var printData = await provider.GetPrintData().ConfigureAwait( false );
             var report    = CreateReport( printData, provider.Sorting );

             _reportPageHelper.CollectAdditionalPages( report );
             _bookmarkCollector.Collect( report );
          }
       }

       /// <summary>
       /// Multi-content providers receive the whole identifiable list in one call and produce one
       /// partial report each, filed as additional pages.
       /// </summary>
       private async Task CollectMultiResults( CancellationToken token )
       {
          var multiPrintProvider = _providers.OfType<IMultiContentPrintProvider>();
          foreach ( var provider in multiPrintProvider.Where( p => p.CanPrint( _identifiables ) ) )
          {
             if ( token.IsCancellationRequested )
                return;

             var printData = await provider.GetPrintDataAsync( _identifiables );
             var report    = CreateReport( printData, provider.Sorting );

             _reportPageHelper.CollectAdditionalPages( report );
             _bookmarkCollector.Collect( report );
          }
       }

       /// <summary>
       /// Finds the plugin results for each identifiable through the Ids of their sources. When
       /// none match directly, it falls back to results whose ReportingIdentifiable sources have an
       /// accessor with that Id. For example, with result A listing sources 1 and 2 and result B
       /// listing a reporting source whose accessor has Id 3, identifiable 1 gets A and
       /// identifiable 3 gets B through the fallback. A result that lists several identifiables is
       /// rendered once for each of them.
       /// </summary>
       private async Task CollectPluginResults( CancellationToken token )
       {
          var pluginResults = await GetPluginResults( token ).ConfigureAwait( false );
          foreach ( var identifiable in _identifiables )
          {
             var reportResultsOfIdentifiable = pluginResults.Where( r =>
                r.Result.Sources
                   .Select( s => s.Id )
                   .Contains( identifiable.Id ) ).ToList();

             // The cast yields a null Id when the accessor is not an IReportingIdentifiable, so
             // that source simply does not match.
             var reportResultsOfIdentifiableDerivedFromReportIdentifiable = pluginResults.Where( r =>
                r.Result.Sources
                   .OfType<ReportingIdentifiable>()
                   .Select( s => ( s.GetAccessor() as IReportingIdentifiable )?.Id )
                   .Contains( identifiable.Id ) ).ToList();

             if ( !reportResultsOfIdentifiable.Any() && reportResultsOfIdentifiableDerivedFromReportIdentifiable.Any() )
             {
                reportResultsOfIdentifiable = reportResultsOfIdentifiableDerivedFromReportIdentifiable;
             }

             foreach ( var report in reportResultsOfIdentifiable )
             {
                if ( token.IsCancellationRequested )
                   return;

                var printData = new PrintData( report.Result.Content, report.Result.ContentName, report.FullTemplatePath );
                var shouldShowDesigner = false;
                // The plugin's Sorting value, carried as Priority, becomes the partial report's
                // priority.
                var reportObj = CreateReport( printData, report.Priority, shouldShowDesigner );

                _reportPageHelper.CollectIdentifiablePages( identifiable, reportObj );
                _bookmarkCollector.Collect( identifiable, reportObj );
             }
          }
       }

       /// <summary>
       /// For each identifiable, every single-content provider that can print it contributes one
       /// report, and its pages and bookmarks are filed under that identifiable.
       /// </summary>
       private async Task CollectSingleResults( CancellationToken token )
       {
          var singlePrintProviders = _providers.OfType<ISingleContentPrintProvider>().ToList();
          if ( !singlePrintProviders.Any() )
             return;

          foreach ( var identifiable in _identifiables )
          {
             // Holds the last report built for this identifiable; it stays null when no provider
             // can print it, and then the page naming below is skipped.
             PartialReport? report = null;
             foreach ( var provider in singlePrintProviders.Where( p => p.CanPrint( identifiable.Yield() ) ) )
             {
                if ( token.IsCancellationRequested )
                   return;

                // An override registered for the same ProviderId takes precedence over the
                // provider's own data.
                var override_ = GetFirstOverrideByPlugin( provider, identifiable );
                var printData = override_ != null
                   ? await override_.GetPrintData( identifiable, _culture, token ).ConfigureAwait( false )
                   : null;

                // The provider's own data is fetched both when no override exists and when the
                // override returns null.
                printData ??= await provider.GetPrintData( identifiable, new ProviderConfiguration { IncludeAuthorProperties = _options.AddAuthorProperties } ).ConfigureAwait( false );

                report    = CreateReport( printData, provider.Sorting );

                _reportPageHelper.CollectIdentifiablePages( identifiable, report );
                _bookmarkCollector.Collect( identifiable, report );
             }

             // Page names are applied only when exactly one single-content provider exists, so the
             // last report is the only one for this identifiable.
             if ( report != null && singlePrintProviders.Count == 1 )
                PrintingHelper.AddPageNames( report, identifiable.Name );
          }
       }

       /// <summary>
       /// Uses int.MaxValue as priority, the largest value any partial report can carry, and
       /// replaces the template's bookmark text with the localized warranty and liability header.
       /// </summary>
       private PartialReport CreateDisclaimerReport()
       {
          var printobject = new DisclaimerPrintObject( _textAppComponent, _graph );
          var path        = PrintingHelper.GetTemplatePath( _configuration, "DisclaimerPrintData" );
          var printData   = new PrintData( printobject, "DisclaimerPrintData", path );
          var report      = CreateReport( printData, int.MaxValue );

          report.Bookmark.Text = _textAppComponent.GetText( "Ipt.App.Information.WarrantyAndLiability.Header" );

          return report;
       }

       private PartialReport CreateIndexReport()
       {
          // The index list is read from the page helper, so its contents reflect the pages
          // collected and numbered before this call.
          var printObject = new IndexDataPrintObject( _reportPageHelper.GetIndexList( _graph ) );
          printObject.HeaderLogoBytes = PrintObjectWithSiemensHeader.GetSiemensHeaderBytes();

          var path        = PrintingHelper.GetTemplatePath( _configuration, "IndexData" );
          var printData   = new PrintData( printObject, "IndexData", path );
          // The index report gets priority 0, the lowest value assigned by this class besides the
          // empty fallback report.
          var report      = CreateReport( printData, 0 );
          return report;
       }

       /// <summary>
       /// Fresh helpers are created on each run, so calling ExportAsync again does not carry over
       /// pages or bookmarks from an earlier run. After each step the token is checked, and the
       /// disclaimer is left out when cancellation was requested.
       /// </summary>
       private async Task CreatePagesAndBookmarksAsync( CancellationToken token )
       {
          _bookmarkCollector = new BookmarkCollector( _graph, _textAppComponent, _identifiables );
          _reportPageHelper  = new ReportPageHelper( _identifiables );

          await CollectPluginResults( token ).ConfigureAwait( false );
          if ( token.IsCancellationRequested )
             return;

          await CollectFixedResults( token ).ConfigureAwait( false );
          if ( token.IsCancellationRequested )
             return;

          await CollectSingleResults( token ).ConfigureAwait( false );
          if ( token.IsCancellationRequested )
             return;

          await CollectMultiResults( token );
          if ( token.IsCancellationRequested )
             return;

          CollectDisclaimerResults();
       }

       /// <summary>
       /// A template path ending in ".dll", compared case-insensitively, is loaded as a compiled
       /// report assembly; any other path is loaded as a template file.
       /// </summary>
       private static global::Stimulsoft.Report.StiReport CreateReport( string path )
       {
          if ( Path.GetExtension( path )?.ToLowerInvariant() == ".dll" )
             return StiReport.GetReportFromAssembly( path );

          var report = new global::Stimulsoft.Report.StiReport();
          report.Load( path );
          return report;
       }

       /// <summary>
       /// Works in two phases. The first is an optional designer session, whose errors are logged
       /// and then ignored. The second builds the partial report; if that throws, the error is
       /// logged and an empty partial report with priority 0 is returned, so the export continues
       /// without those pages.
       /// </summary>
       private PartialReport CreateReport( PrintData printData, int priority, bool showDesigner = false )
       {
          try
          {
             if ( showDesigner )
             {
                // The designer needs the application's dispatcher thread, and the collection steps
                // may run on a pool thread after ConfigureAwait(false); Invoke blocks until the
                // designer returns.
                if ( !System.Windows.Application.Current.Dispatcher.CheckAccess() )
                {
                   System.Windows.Application.Current.Dispatcher.Invoke( () =>
                   {
                      CreateReportWithDesigner( printData );
                   } );
                }
                else
                {
                   CreateReportWithDesigner( printData );
                }
             }
          }
          catch ( Exception ex )
          {
             GLog.Error( this, ex );
          }

          try
          {
             return CreatePartialReport( printData, priority );
          }
          catch ( Exception ex )
          {
             GLog.Error( this, ex );
             return new PartialReport( new List<StiPage>(), new StiBookmark(), 0 );
          }
       }

       /// <summary>
       /// Renders its own copy of the template for the designer. The waiting pop-up is paused while
       /// Design blocks and is resumed afterwards.
       /// </summary>
       private void CreateReportWithDesigner( PrintData printData )
       {
          using var fileReport = CreateReport( printData.TemplatePath );
          Render( fileReport, printData, _accessorServices.ProductService, _graphicService );
          _infoWaitingPopUpService.Pause();
          fileReport.Design();
          _infoWaitingPopUpService.Resume();
       }

       /// <summary>
       /// Renders the template and copies its rendered pages into a new list owned by the
       /// PartialReport, together with the report's bookmark and the given priority.
       /// </summary>
       private PartialReport CreatePartialReport( PrintData printData, int priority )
       {
          using var fileReport = CreateReport( printData.TemplatePath );

          Render( fileReport, printData, _accessorServices.ProductService, _graphicService );

          var report = new PartialReport( fileReport.RenderedPages.OfType<StiPage>().ToList(), fileReport.Bookmark, priority );
          AddWatermarks( report, printData );

          // Clearing empties only fileReport's own page collection; the list already handed to the
          // PartialReport keeps its references before fileReport is disposed at the end of the
          // method.
          fileReport.RenderedPages.Clear();

          return report;
       }

       /// <summary>
       /// Gives every page its own watermark object in 32-point Arial; the text built here is
       /// empty.
       /// </summary>
       private void AddWatermarks( PartialReport report, PrintData printData )
       {
          foreach ( var page in report.Pages )
          {
             var watermarkText = new StringBuilder();
             watermarkText.Clear();

             var watermark = new StiWatermark
             {
                Text = watermarkText.ToString(),
                Font = new Font( "Arial", 32 )
             };

             page.Watermark = watermark;
          }
       }

       /// <summary>
       /// Public entry point for the whole export. Chapters are added before page numbers, and
       /// everything is numbered before the pages are copied into the final report.
       /// </summary>
       public async Task ExportAsync( CancellationToken token )
       {
          await CreatePagesAndBookmarksAsync( token );

          if ( token.IsCancellationRequested )
             return;

          using var report = new StiReport();
          SetGlobaleReportSettings( report );

          if ( _options.AddHeaderNumbers )
          {
             _reportPageHelper.AddChaptersToPages( _graph );
          }

          if ( _options.PrintPageNumbers )
          {
             _reportPageHelper.AddPageNumbers( _textAppComponent );
             // An index page is added only when page numbers, header numbers and the index option
             // are all enabled.
             if ( _options.AddHeaderNumbers && _options.AddIndexPage )
                CollectIndexResults();
          }

          _reportPageHelper.AddPagesToReport( report );
          // Bookmarks are attached after the pages so that they refer to pages already present in
          // the report.
          _bookmarkCollector.AddBookmarksToReport( report, _options.PostProcessBookmarks, _options.RootBookmarkOverrideText );

          PrintingHelper.AddSiemensLogo( report, _graphicPresenterService );
          PrintingHelper.SetReportName( report, _options, _providers, _textAppComponent );

          if ( _options.PrintTitle )
             PrintingHelper.AddTitle( report, _configuration, _textAppComponent, _options, _graph, _accessorServices.ProductService, _graphicService );

          PrintingHelper.SetPageNames( report, _options, _graph );

          if ( _options.AddExportDate )
             PrintingHelper.AddExportDate( report, _textAppComponent );

          // This is the last cancellation check; once it passes, the export runs to the end.
          if ( token.IsCancellationRequested )
             return;

          PrintingHelper.Export( _options, report );
       }

       private void SetGlobaleReportSettings( StiReport report )
       {
          // Sets centimeters as the unit of measure for the combined report.
          report.Unit = StiUnit.Centimeters;
       }

       /// <summary>
       /// Returns the first override with the provider's ProviderId that can print this
       /// identifiable, or null when there is none.
       /// </summary>
       private PluginOverridePrintProvider GetFirstOverrideByPlugin( IPrintProvider provider, Business.SelectionTool.Model.Identifiable identifiable )
       {
          return _overrides
                .Where( o => o.ProviderId == provider.ProviderId )
                .FirstOrDefault( o => o.CanPrint( identifiable.Yield() ) );
       }

       /// <summary>
       /// Wraps each identifiable in a read-only accessor and passes the same accessor list to
       /// every plugin provider that accepts it. Each template path is combined with the plugin's
       /// root folder, and the results are accumulated in provider order. The token is only passed
       /// on to the plugins and is not checked here.
       /// </summary>
       private async Task<List<PluginResult>> GetPluginResults( CancellationToken token )
       {
          var pluginProvider = _providers
             .OfType<PluginPrintProvider>()
             .Select( p => p.Provider );

          var accessors   = _identifiables.Select( i => _accessorFactory.ReadOnly( _accessorServices, i ) ).ToList();
          var results     = new List<PluginResult>();

          foreach ( var provider in pluginProvider )
          {
             if ( !provider.CanPrint( accessors ) )
                continue;

             var rootPath = PluginPaths.GetPluginRootPath( provider.GetType() );

             var config = new ProviderConfiguration
             {
                IncludeAuthorProperties = _options.AddAuthorProperties
             };

             var providerResults = await provider.GetPrintData( accessors, _culture, token, config ).ConfigureAwait( false );

             // Path.Combine returns the template path unchanged when it is already rooted, so
             // plugins may supply either relative or absolute template paths.
             results.AddRange( providerResults.Select( r => new PluginResult( r, Path.Combine( rootPath, r.TemplatePath ), provider.Sorting, provider.ShouldShowDesigner() ) ) );
          }

          return results;
       }

       /// <summary>
       /// Registers the logo under "LogoData" and the content under its own ContentName, then
       /// synchronizes the dictionary so that the template can see both objects before rendering.
       /// </summary>
       private static void Render( StiReport report, PrintData printData, Cyravex.Business.SelectionTool.Services.IProductService productService, IGraphicService graphicService )
       {
          var logo = PrintingHelper.CreateLogoPrintObject( productService, graphicService );

          report.RegBusinessObject( "LogoData", "LogoData", logo );
          report.RegBusinessObject( printData.ContentName, printData.ContentName, printData.Content );
          report.Dictionary.SynchronizeBusinessObjects( 5 );

          report.Render( false );
       }
    }
}
