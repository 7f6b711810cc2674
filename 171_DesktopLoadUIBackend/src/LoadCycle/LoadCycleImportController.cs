/*
 * Imports a load cycle from CSV or XML into domain LoadCycleData, writes a CSV template, and
 * tracks the import file name stored with the load cycle. CSV rows become import segments with
 * empty significances. They are then converted by the same mapper the XML path uses after it
 * validates the file. Saving stores the load cycle together with the file name, then triggers a
 * brake hint in storage. A notification id registered in Initialize reloads the file name.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Inputformats.Csv;
using Desktop.Load.Infrastructure;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.Infrastructure.LoadCycleImportValidator;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Load.ApplicationServices.Common.SS_CalculateDiscretizedLoad;
using Shared.Load.ApplicationServices.LoadCycle.SS_CalculateLoadCycle;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.LoadCycle.DomainObjects.LoadCycleImport;
using Siemens.Sizer.Logging.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Shared.Common.Infrastructure.Commons.ChangeListener;

namespace Desktop.Load.UI.Backend.LoadCycle
{
    public class LoadCycleImportController : LoadCycleBaseController, ILoadCycleImportController
    {
        public string FileName { get; set; }

        /// <summary>
        /// Registered in Initialize and also used in HandleLoadCycleNotifications to test incoming
        /// ids, so an id added here is both subscribed to and acted on.
        /// </summary>
        private readonly HashSet<int> _loadCycleNotifications = [60203];

        public LoadCycleImportController
            (IServiceBase<CalculateDiscretizedLoadInput, CalculateDiscretizedLoadResult> calculateDiscretizedLoad,
            IServiceBase<CalculateLoadCycleServiceInput, CalculateLoadCycleServiceResult> calculateLoad,
            IAxis axis,
            IChangeObserver changeObserver,
            ISizerLogger logger,
            ILoadDiscretizerFactory loadDiscretizerFactory) :
            base(calculateDiscretizedLoad, calculateLoad, axis, changeObserver, logger, loadDiscretizerFactory)
        { }

        public override void Initialize()
        {
            base.Initialize();

            OnImportFileNameChanged();

            ChangeObserver.Register(this, _loadCycle.Id, _loadCycleNotifications);
        }

        public override void Deinitialize()
        {
            base.Deinitialize();

            ChangeObserver.UnRegisterAll(this);
        }

        public override void SaveMechanicalSystem()
        {
            // The file name is stored with the data, and the brake hint is triggered only after
            // the data is written.
            _loadCycle.SetLoadCycleData(LoadCycle, FileName);
            _loadCycle.TriggerBrakeHintMessageInStorage(LoadCycle!);
        }

        public void DeleteFilename()
        {
            // Clears and publishes only the in-memory name. Nothing reaches the load cycle until
            // SaveMechanicalSystem runs.
            FileName = null!;
            InvokeEvent(nameof(FileName));
        }

        public LoadCycleData ImportFromCsv(string filePath)
        {
            using CsvFileReader csvReader = new CsvFileReader(filePath);

            // Two header rows are expected, matching the header and unit lines written by
            // GenerateCsvTemplate. Missing header columns are tolerated, but a missing mandatory
            // column throws.
            var importCycle =
                new CsvSerializer<LoadCycleMap>(
                    new CsvSerializerConfiguration
                    {
                        HeaderRowCount = 2,
                        ThrowsExceptionIfNotAllHeaderColumnsFound = false,
                        ThrowsExceptionIfNotAllMandatoryColumnsFound = true
                    }).Deserialize(csvReader.GetRows()).ToArray();

            // Both lists are presized to the row count. For an empty file the loop never runs, so
            // importCycle[^1] is never evaluated.
            var segments = new LoadSegmentList(importCycle.Length);
            var significances = new SignificanceList(importCycle.Length);

            for (int index = 0; index < importCycle.Length; index++)
            {
                // The segment data before the current one. If index is 0 then the previous data is the last segment of the array.
                LoadCycleMap oldLoadCycle = (index == 0 ? importCycle[^1] : importCycle[index - 1]);
                LoadCycleMap newLoadCycle = importCycle[index];

                // No Significances are coming with this format, add empty list
                significances.Add(new LoadCycleImportSignificances());

                // EndSpeed is divided by 60, turning the template's [rpm] into revolutions per
                // second; for example, 1500 becomes 25. Brake is set only when the row has
                // TorqueOff and both its own and the previous row's raw end speeds are zero. The
                // first row is compared with the last.
                segments.Add(new LoadCycleImportLoadSegment
                {
                    Duration = newLoadCycle.Duration,
                    EndSpeed = (newLoadCycle.EndSpeed) / 60,
                    StartEffectStatic = newLoadCycle.StartTorque,
                    EndEffectStatic = newLoadCycle.EndTorque,
                    MaxInertia = newLoadCycle.Inertia,
                    AccelRun = 0,
                    Brake = newLoadCycle.TorqueOff && (oldLoadCycle.EndSpeed == 0 && newLoadCycle.EndSpeed == 0)
                });
            }

            LoadCycleImportData data = new LoadCycleImportData();
            data.Version = 1;
            data.Load = new LoadCycleImportLoad
            {
                LoadName = Path.GetFileNameWithoutExtension(filePath),
                LoadSegments = segments,
                Significances = significances
            };

            return LoadCycleImportMapper.ToDomain(data);
        }

        public LoadCycleData ImportFromXml(string filePath)
        {
            // Validation runs before any parsing, and its error text becomes the exception
            // message.
            if (!new LoadCycleImportValidator().TryValidate(filePath, out string? errors))
            {
                throw new InvalidOperationException(errors);
            }

            using (XmlReader reader = XmlReader.Create(filePath))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(LoadCycleImportData));
                // If the document does not deserialize as LoadCycleImportData, the as-cast yields
                // null, and that null is handed to the mapper.
                return LoadCycleImportMapper.ToDomain((serializer.Deserialize(reader) as LoadCycleImportData)!);
            }
        }

        public override void Notify(IReadOnlySet<OccurredNotifications> notifications)
        {
            base.Notify(notifications);

            HandleLoadCycleNotifications(notifications.FirstOrDefault(notificationsContainer =>
                    notificationsContainer.ObjectId == _loadCycle.Id));
        }

        private void HandleLoadCycleNotifications(OccurredNotifications? occurredNotifications)
        {
            if (occurredNotifications is null)
            {
                return;
            }

            // Any notification whose id is in the registered set triggers one reload, however many
            // such notifications arrive.
            bool importFilenameChanged =
                occurredNotifications.GetNotifications().Any(notification =>
                    _loadCycleNotifications.Contains(notification.NotificationId));

            if (importFilenameChanged)
            {
                OnImportFileNameChanged();
            }
        }

        private void OnImportFileNameChanged()
        {
            // A null or empty stored name is published as null.
            string newFilename = _loadCycle.GetOpenXMLFilename();
            if (!string.IsNullOrEmpty(newFilename))
            {
                FileName = newFilename;
                InvokeEvent(nameof(FileName));
            }
            else
            {
                FileName = null!;
                InvokeEvent(nameof(FileName));
            }
        }

        public void GenerateCsvTemplate(string fileName)
        {
            using (StreamWriter outputFile = File.CreateText(fileName))
            {
                // The header uses ';' separators, and the unit line below it is the second header
                // row, matching the HeaderRowCount of 2 in ImportFromCsv.
                string header = CsvSerializer<LoadCycleMap>.CreateImportTemplate(';');
                outputFile.WriteLine(header);

                string unitLine = "[s];[rpm];[Nm];[Nm];[kgm^2];[yes/no]";
                outputFile.WriteLine(unitLine);
            }
        }

    }
}
