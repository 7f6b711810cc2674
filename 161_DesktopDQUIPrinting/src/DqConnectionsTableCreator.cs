/*
 * Builds a printable table listing the DriveCliq connections of a topology. The constructor
 * creates an endpoint view-model factory and a connection view-model factory. GetConnectionsTable
 * turns the topology's endpoints into view models first and passes them, with the raw connections,
 * to the connection factory. Each resulting connection view model is mapped to one row. The format
 * helper supplies the translated header texts and renders each row's status icon to bytes;
 * GetStatus picks that status from the view model's invalid flag and cable length.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.DQ.Infrastructure.Factories.Interfaces;
using Desktop.DQ.UI.Backend.Interfaces;
using Desktop.DQ.UI.Frontend.Commons.Factories;
using Desktop.DQ.UI.Frontend.Commons.ViewModels;
using Shared.Common.Infrastructure.Globalization;
using Shared.DQ.DomainServices.Interfaces.Database;

namespace Desktop.DQ.UI.Printing
{
    /// <summary>
    /// Generates a <see cref="PrintableTableGeneric{DqConnectionsRow, DqConnectionsTableHeader}"/> 
    /// containing all DriveCliq connections in the given topology.
    /// </summary>
    public sealed class DqConnectionsTableCreator : IDqConnectionsTableCreator
    {
        #region Private Fields

        /// <summary>
        /// Used for two jobs: looking up translated header texts and rendering status icons to byte
        /// arrays.
        /// </summary>
        private readonly IFormatHelper _formatHelper;
        private readonly EndpointViewModelFactory _endpointVmFactory;
        private readonly ConnectionViewModelFactory _connectionVmFactory;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DqConnectionsTableCreator"/> class.
        /// </summary>
        /// <param name="formatHelper">Provides text and icon rendering for print generation.</param>
        /// <param name="globalization">Provides translated texts for the view models.</param>
        /// <param name="driveCliqDbAdapter">Database adapter for DriveCliq component definitions.</param>
        /// <param name="topologyController">Controller for querying topology endpoint types.</param>
        public DqConnectionsTableCreator(IFormatHelper formatHelper, ISizerGlobalization globalization, IDBAdapterForDriveCliq driveCliqDbAdapter, ITopologyController topologyController)
        {
            _formatHelper = formatHelper;
            // Both factories are built once per creator and reused for every table. The connection
            // factory also receives the database adapter and the topology controller given to the
            // constructor.
            _endpointVmFactory = new EndpointViewModelFactory(globalization);
            _connectionVmFactory = new ConnectionViewModelFactory(globalization, driveCliqDbAdapter, topologyController);
        }

        #endregion Constructors

        #region IDqConnectionsTableCreator

        /// <inheritdoc/>
        public PrintableTableGeneric<DqConnectionsRow, DqConnectionsTableHeader> GetConnectionsTable(Shared.DQ.DomainModel.DQTopologyData topology)
        {
            // A null topology, or null endpoint or connection lists, is replaced by an empty
            // sequence, so the factories always get a non-null input.
            var endpoints = _endpointVmFactory.Create(topology?.Endpoints ?? Enumerable.Empty<Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqEndpoint>());
            // The endpoint view models from the previous step are passed in here, so the endpoints
            // must be created before the connections.
            var connectionVmList = _connectionVmFactory.Create(topology?.Connections ?? Enumerable.Empty<Shared.DQ.DomainModel.ValidatedDriveCliqConnection>(), endpoints);

            // Both port columns use the same translation key, so they show the same header text.
            // The title is set to an empty string when there are no connection view models.
            var printableConnectionsTable = new PrintableTableGeneric<DqConnectionsRow, DqConnectionsTableHeader>
            {
                Headers = new DqConnectionsTableHeader
                {
                    Numbering = _formatHelper.GetTranslatedText("ID_DriveCliqConnectionsTable_Header_Nr"),
                    From = _formatHelper.GetTranslatedText("ID_DriveCliqConnectionsTable_Header_ModuleEnd"),
                    FromPort = _formatHelper.GetTranslatedText("ID_DriveCliqConnectionsTable_Header_Port"),
                    To = _formatHelper.GetTranslatedText("ID_DriveCliqConnectionsTable_Header_MotorEnd"),
                    ToPort = _formatHelper.GetTranslatedText("ID_DriveCliqConnectionsTable_Header_Port"),
                    Lenght = _formatHelper.GetTranslatedText("ID_DriveCliqConnectionsTable_Header_CableLength"),
                    RecommendedLenght = _formatHelper.GetTranslatedText("ID_DriveCliq_Connection_RecommendedLength"),
                    Comment = _formatHelper.GetTranslatedText("ID_DriveCliq_AdditionalArticles_Table_Comment_Header"),
                    Status = _formatHelper.GetTranslatedText("Sizer_ID_DriveCliq_Printing_Status"),
                    Title = connectionVmList.Any() ? _formatHelper.GetTranslatedText("ID_DriveCliq_Connections_Group_name") : string.Empty
                }
            };

            // Rows are collected separately and attached to the table after the headers are set.
            var connectionRows = new List<DqConnectionsRow>();

            if (connectionVmList != null)
            {
                // Rows follow the order returned by the connection factory. The number shown comes
                // from each view model's Index, not from the loop position.
                foreach (var obj in connectionVmList)
                {
                    // The status icon is built inside the render callback and turned into bytes at
                    // 96, once for each row.
                    connectionRows.Add(new DqConnectionsRow
                    {
                        Numbering = obj.Index.ToString(),
                        From = obj.ModuleEnd?.FullName ?? string.Empty,
                        FromPort = obj.ModuleEndPortText,
                        To = obj.MotorEnd?.FullName ?? string.Empty,
                        ToPort = obj.MotorEndPortText,
                        Lenght = obj.CableLengthText,
                        RecommendedLenght = obj.RecommendedCableLengthText,
                        Comment = obj.Comment,
                        StatusIcon = _formatHelper.RenderToByteArray(() => GenerateStatusIcon(GetStatus(obj)), 96)
                    });
                }
            }

            printableConnectionsTable.Rows = connectionRows;

            return printableConnectionsTable;
        }

        #endregion IDqConnectionsTableCreator

        #region Private Methods

        /// <summary>
        /// Precedence is Error, then Warning, then Ok. An invalid connection is reported as an
        /// error even when its cable length is also missing.
        /// </summary>
        private static Shared.Common.DomainModel.Commons.Enums.ValidationResult GetStatus(ConnectionViewModel obj)
        {
            if (obj.IsInvalid)
            {
                return Shared.Common.DomainModel.Commons.Enums.ValidationResult.Error;
            }
            else if (obj.CableLength == null)
            {
                return Shared.Common.DomainModel.Commons.Enums.ValidationResult.Warning;
            }
            // Reached only when the connection is valid and has a cable length.
            return Shared.Common.DomainModel.Commons.Enums.ValidationResult.Ok;
        }

        /// <summary>
        /// Maps a validation result to the WPF image the format helper provides for it. This runs
        /// inside the render callback, so the image element is created while the row is rendered.
        /// </summary>
        private System.Windows.Controls.Image GenerateStatusIcon(Shared.Common.DomainModel.Commons.Enums.ValidationResult validationResult)
        {
            return _formatHelper.GetIcon(validationResult);
        }

        #endregion Private Methods
    }
}
