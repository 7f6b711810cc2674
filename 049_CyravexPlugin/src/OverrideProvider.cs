using System.Globalization;

namespace Cyravex.Plugin;

/// <summary>
///   Base class for a provider that allows overriding the default printing behavior of a project tree item.
///   To use this provider, you must override the <see cref="GetPrintData" /> and <see cref="CanPrint" /> methods.
/// </summary>
[PublicAPI]
public abstract class OverrideProvider
{
    /// <summary>
    ///   Provides a means to customize report content based on user configuration.
    /// </summary>
    public abstract BuiltInReportProvider Provider { get; }

    /// <summary>
    ///   Determines whether the provider can print the specified sources.
    /// </summary>
    /// <param name="sources">The sources from which to print.</param>
    /// <returns>True if the provider can print the specified sources; otherwise, false.</returns>
    public abstract bool CanPrint(IEnumerable<IReadOnlyAccessor> sources);

    /// <summary>
    ///   Gets the print data asynchronously.
    /// </summary>
    /// <param name="sources">The sources from which to print.</param>
    /// <param name="culture">The culture to use for the print.</param>
    /// <param name="token">The cancellation token to stop the task.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the print data.</returns>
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
    ///   Indicates whether a designer configuration stage should be shown.
    /// </summary>
    /// <returns>False to skip the designer configuration stage, true to show it.</returns>
    public virtual bool ShouldShowDesigner() => false;
}
