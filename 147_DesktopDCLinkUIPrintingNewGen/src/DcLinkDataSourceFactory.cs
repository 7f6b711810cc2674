/*
 * Creates a DcLinkDataSource for a given DC link id by looking the DC link up in the project and
 * passing along the services the factory was given. Each call builds a new data source, and all of
 * them share the same unit, format, status and logging services.
 */
namespace Desktop.DCLink.UI.PrintingNewGen;
using Common.Infrastructure.Commons;
using Common.Infrastructure.Commons.Printing.Helpers;
using Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.UnitHandling.Interfaces;

/// <summary>
/// DC link data source factory.
/// </summary>
public class DcLinkDataSourceFactory : IDcLinkDataSourceFactory
{
    private readonly Shared.Project.Infrastructure.Adapter.Interfaces.IProject _project;
    private readonly IUnitConverter _unitConverter;
    private readonly IUnitGlobalization _unitGlobalization;
    private readonly IFormatHelper _formatHelper;
    private readonly ISizerStatusCalculationService _statusCalculationService;
    private readonly ISizerLogging _sizerLogging;

    /// <summary>
    /// Initializes a new instance of the <see cref="DcLinkDataSourceFactory"/> class.
    /// </summary>
    /// <param name="project">Project</param>
    /// <param name="unitConverter">Unit converter</param>
    /// <param name="unitGlobalization">Unit globalization</param>
    /// <param name="formatHelper">Format helper</param>
    /// <param name="statusCalculationService">Status calculation service</param>
    /// <param name="sizerLogging">Sizer logging</param>
    public DcLinkDataSourceFactory(Shared.Project.Infrastructure.Adapter.Interfaces.IProject project, IUnitConverter unitConverter, IUnitGlobalization unitGlobalization,
                                    IFormatHelper formatHelper, ISizerStatusCalculationService statusCalculationService, ISizerLogging sizerLogging)
    {
        this._project = project;
        this._unitConverter = unitConverter;
        this._unitGlobalization = unitGlobalization;
        this._formatHelper = formatHelper;
        this._statusCalculationService = statusCalculationService;
        this._sizerLogging = sizerLogging;
    }

    /// <inheritdoc/>
    public Common.Infrastructure.PrintingModule.Interfaces.IDcLinkDataSource? GetDcLinkDataSource(string dcLinkId)
    {
        // A null or empty id returns null without asking the project for a DC link.
        if (string.IsNullOrEmpty(dcLinkId))
        {
            return null;
        }

        // The DC link found for the id is passed to the data source as is, with no check on what
        // the project returned.
        IReadOnlyDCLink dcLink = this._project.GetDCLinkById(dcLinkId);

        // A new data source is built on every call, so results are not cached between calls for
        // the same id.
        var dataSource = new DcLinkDataSource(dcLink, this._unitConverter, this._unitGlobalization, this._formatHelper, this._statusCalculationService, this._sizerLogging);
        return dataSource;
    }
}
