using System.Globalization;
using Cyravex.Base.Printing;

namespace Cyravex.Plugin;

/// <summary>
///   Base class for a provider that generates reports for a given set of sources.
///   You need to inherit from this class and override the methods to add your own report provider.
/// </summary>
/// <remarks>
///   Example: 
///   <code lang="csharp">
///     public class MyReportProvider : ReportProvider
///     {
///         public override int Sorting => 0;
///         public override string TextId => "ReportProvider_MyReport";
/// 
///         public override bool CanPrint(IEnumerable{IReadOnlyAccessor} sources) => true;
/// 
///         public override Task{IEnumerable{IReportResult}} GetPrintData(IEnumerable{IReadOnlyAccessor} sources, CultureInfo culture, CancellationToken token)
///         {
///             return Task.FromResult(new IReportResult[]
///             {
///                 new ReportRenderResult("Test"),
///                 new ImageReportResult(imageData, "Bild"),
///             }.AsEnumerable());
///         }
/// 
///         public override bool IsDefaultSelected(IEnumerable{IReadOnlyAccessor} sources) => true;
///     }
///   </code>
/// </remarks>
[PublicAPI]
public abstract class ReportProvider
{
    /// <summary>
    ///   Defines the sorting order of the report provider.
    /// </summary>
    public abstract int Sorting { get; }

    /// <summary>
    ///   Defines the text ID of the report provider.
    /// </summary>
    /// <remarks>Start with the prefix "ReportProvider_" and add a unique identifier for your report</remarks>
    public abstract string TextId { get; }

    /// <summary>
    ///   Determines if the report provider can print the given sources.
    /// </summary>
    /// <param name="sources">The sources.</param>
    /// <returns><c>true</c>, if it can, <c>false</c>, otherwise.</returns>
    public abstract bool CanPrint(IEnumerable<IReadOnlyAccessor> sources);

    /// <summary>
    ///   Retrieves the print data asynchronously.
    /// </summary>
    /// <param name="sources">The sources from which to print.</param>
    /// <param name="culture">The culture to use for printing.</param>
    /// <param name="token">The cancellation token to stop the task.</param>
    /// <param name="configuration">The configuration for printing</param>
    /// <returns>A task representing the asynchronous operation. The task result contains the print data.</returns>
    public virtual Task<IEnumerable<IReportResult>> GetPrintData(IEnumerable<IReadOnlyAccessor> sources,
                                                                 CultureInfo culture,
                                                                 CancellationToken token,
                                                                 ProviderConfiguration configuration) => GetPrintData(sources, culture, token);

    /// <summary>
    ///   Retrieves the print data asynchronously.
    /// </summary>
    /// <param name="sources">The sources from which to print.</param>
    /// <param name="culture">The culture to use for printing.</param>
    /// <param name="token">The cancellation token to stop the task.</param>
    /// <returns>A task representing the asynchronous operation. The task result contains the print data.</returns>
    public abstract Task<IEnumerable<IReportResult>> GetPrintData(IEnumerable<IReadOnlyAccessor> sources,
                                                                  CultureInfo culture,
                                                                  CancellationToken token);

    /// <summary>
    ///   Helper method to render arbitrary content to a byte array
    /// </summary>
    /// <param name="contentFactory">A factory to create the content that should be exported</param>
    /// <param name="resolution">Resolution of the rendering</param>
    /// <returns>The content as byte array</returns>
    protected byte[] RenderToByteArray(Func<object> contentFactory, double resolution = 96) => new FrameworkElementRenderer().ToByteArray(contentFactory, resolution);

    /// <summary>
    ///   Indicates whether the report provider should be preselected for the PDF creation
    /// </summary>
    /// <param name="sources">The source items used for the pdf creation</param>
    /// <returns>True to preselect the report provider, otherwise false</returns>
    public abstract bool IsDefaultSelected(IEnumerable<IReadOnlyAccessor> sources);

    /// <summary>
    ///   Indicates whether a designer configuration stage should be shown.
    /// </summary>
    /// <returns>False to skip the designer configuration stage, true to show it.</returns>
    public virtual bool ShouldShowDesigner() => false;
}
