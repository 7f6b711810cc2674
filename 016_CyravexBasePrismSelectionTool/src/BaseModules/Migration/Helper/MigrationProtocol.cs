/*
 * Writes a plain-text migration log from the per-device entries held by the InfoManager, with
 * labels looked up through the text component. MigrationInfosToLogFile does all the writing: a
 * header with assembly version, current time, solution name and device count, then one bordered
 * section per device listing its logging entries and then its other entries. The three output
 * methods (a file path, a caller's stream, or a returned MemoryStream) each wrap a UTF-16
 * StreamWriter around that one method. Identifiables are rendered as text only for devices and
 * articles; any other type throws a MigrationException and stops the log.
 */
using System.IO;
using System.Text;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.ValueObjects;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;

public class MigrationProtocol
{
    private readonly InfoManager                 _infoManager;
    private readonly ISolutionGraph              _sourceSolutionGraph;
    private readonly ITextAppComponent           _textAppComponent;

    public MigrationProtocol(InfoManager infoManager, ISolutionGraph sourceSolutionGraph, ITextAppComponent textAppComponent)
    {
        _infoManager = infoManager;
        _textAppComponent = textAppComponent;
        _sourceSolutionGraph = sourceSolutionGraph;
    }

    /// <summary>
    /// Null gives an empty string; a device or an article gets its own format; any other
    /// Identifiable throws, which aborts the whole log being written.
    /// </summary>
    private static string IdentifiableAsText(Identifiable source)
    {
        if (source == null)
        {
            return string.Empty;
        }

        var sourceAsText = string.Empty;

        if (source is Device device)
        {
            sourceAsText = InfoTextForDevice(device);
        }
        else if (source is Article article)
        {
            sourceAsText = InfoTextForArticle(article);
        }
        else
        {
            throw new MigrationException("Type of Identifiable not yet handled");
        }

        return sourceAsText;
    }

    /// <summary>
    /// With Mlfb "A1", Type "T" and no name the text is "A1 [T]"; with name "N" it is "A1 (N)".
    /// </summary>
    private static string InfoTextForArticle(Article source)
    {
        if (string.IsNullOrEmpty(source.Name))
        {
            return source.Mlfb + " [" + source.Type + "]";
        }

        return source.Mlfb + " (" + source.Name + ")";
    }

    /// <summary>
    /// A device with type id "S7_300" and name "Rack" gives "S7_300: 'Rack'".
    /// </summary>
    private static string InfoTextForDevice(Device source)
    {
        return source.DeviceTypeId + ": '" + source.Name + "'";
    }

    /// <summary>
    /// Only writes to the writer and never flushes it, so the caller must flush or dispose the
    /// writer before using the output.
    /// </summary>
    public void MigrationInfosToLogFile(StreamWriter writer)
    {
        var assemblyService = ServiceLocator.Current.GetInstance<IAppAssemblyService>();

        writer.WriteLine("TIA Selection Tool - Migrator (v{0})", assemblyService.AssemblyVersion);
        writer.WriteLine(DateTime.Now);

        writer.WriteLine("--------------------------------------------------------------------------------");

        writer.WriteLine("{0}: {1}", _textAppComponent.GetText("MB.PM.Project"), _sourceSolutionGraph.GetSolution().Name);
        // The count is the number of devices in DeviceInfos, not the number of entries.
        writer.WriteLine("{0}: {1}", _textAppComponent.GetText("Migration.Migrations"), _infoManager.DeviceInfos.Count);

        WriteSeparatorBlanks(writer);

        foreach (var deviceInfoEntry in _infoManager.DeviceInfos)
        {
            WriteMigratedDeviceSectionHeader(writer, deviceInfoEntry.Key);

            WriteLoggingInfosForDevice(writer, deviceInfoEntry.Value.Infos);

            WriteMigrationInfosForDevice(writer, deviceInfoEntry);
        }

        WriteSeparatorBlanks(writer);
    }

    /// <summary>
    /// FileMode.Create truncates an existing file; the stream is closed when the writer in the
    /// stream overload is disposed.
    /// </summary>
    public void WriteFile(string path)
    {
        var fileStream = File.Open(path, FileMode.Create);
        WriteFile(fileStream);
    }

    public void WriteFile(Stream stream)
    {
        // Encoding.Unicode is UTF-16 little-endian with a byte order mark; disposing the writer
        // also closes the caller's stream, so that stream cannot be read afterwards.
        using var writer = new StreamWriter(stream, Encoding.Unicode);
        MigrationInfosToLogFile(writer);
    }

    private void WriteLoggingInfosForDevice(StreamWriter writer, Dictionary<Identifiable, List<InfoEntry>> infos)
    {
        writer.WriteLine();
        writer.WriteLine(_textAppComponent.GetText("Migration.MigratedModules") + ":");
        writer.WriteLine();

        foreach (var infoConnectionCountPair in infos)
        {
            WriteLoggingInfoToLogFile(writer, infoConnectionCountPair.Key, infoConnectionCountPair.Value);
        }
    }

    private void WriteLoggingInfoToLogFile(StreamWriter writer, Identifiable key, IEnumerable<InfoEntry> infoEntries)
    {
        // Only Logging entries that have a source are written, each as "  source  ==>  target"
        // where the target is the dictionary key; logging entries without a source produce no
        // line.
        foreach (var logging in infoEntries.Where(entry => entry.Level == MigrationInformationType.Logging))
        {
            if (!(logging.SourceIdentifiable == null))
            {
                writer.WriteLine("  {0}  {1}  {2}", IdentifiableAsText(logging.SourceIdentifiable), Texts.RightArrow, IdentifiableAsText(key));
                writer.WriteLine();
            }
        }
    }

    private void WriteMigratedDeviceSectionHeader(StreamWriter writer, Device device)
    {
        writer.WriteLine("================================================================================");

        var title = _textAppComponent.GetText("Migration.MigratedGeneratedDevice") + " " + InfoTextForDevice(device);
        writer.WriteLine(title);

        writer.WriteLine("================================================================================");
    }

    private void WriteMigrationInfosForDevice(StreamWriter writer, KeyValuePair<Device, DeviceInfoEntry> deviceInfoEntry)
    {
        writer.WriteLine();
        writer.WriteLine(_textAppComponent.GetText("Migration.WarningsAndErrors") + ":");
        writer.WriteLine();

        // Every identifiable's entries are scanned here, so a device section lists the non-logging
        // entries of all its identifiables.
        foreach (var item in deviceInfoEntry.Value.Infos)
        {
            WriteMigrationInfosToLogFile(writer, deviceInfoEntry.Key, item.Value);
        }
    }

    private void WriteMigrationInfosToLogFile(StreamWriter writer, Device device, IEnumerable<InfoEntry> infoEntries)
    {
        string[] devices = [ device.Name, device.DeviceTypeId ];

        // Each non-logging entry becomes "  <while migrating> <source>", a new line, then "
        // <level>:  <text>" and two new lines, because format item {2} is the writer's NewLine. An
        // entry without a source falls back to the device text, and one without involved objects
        // uses the device name and type id as the format arguments.
        infoEntries
            .Where(entry => entry.Level != MigrationInformationType.Logging)
            .ToList()
            .ForEach(
                infoEntry =>
                {
                    writer.WriteLine(
                        "  {0} {1}{2}  {3}:  {4}{2}{2}", _textAppComponent.GetText("Migration.WhileMigrating"),
                        infoEntry.SourceIdentifiable == null ? InfoTextForDevice(device) : IdentifiableAsText(infoEntry.SourceIdentifiable),
                        writer.NewLine, infoEntry.Level,
                        MigrationTextIdHelper.LocalizedFormattedText(
                            new TextId(infoEntry.TextId), infoEntry.InvolvedObjects ?? devices.Cast<object>().ToArray(),
                            _textAppComponent));
                });
    }

    private static void WriteSeparatorBlanks(StreamWriter writer)
    {
        writer.WriteLine("--------------------------------------------------------------------------------");
        writer.WriteLine();
        writer.WriteLine();
    }

    public Stream WriteStream()
    {
        // The result is copied into a separate stream because disposing the writer also disposes
        // the inner stream; the returned stream is positioned at its start.
        var returnStream = new MemoryStream();
        using var stream = new MemoryStream();
        using var writer = new StreamWriter(stream, Encoding.Unicode);
        MigrationInfosToLogFile(writer);
        // StreamWriter buffers its output, so without this Flush WriteTo could copy an incomplete
        // or empty buffer.
        writer.Flush();
        stream.WriteTo(returnStream);
        stream.Flush();
        returnStream.Position = 0;

        return returnStream;
    }

    /// <summary>
    /// RightArrow is the marker between source and target in the logging lines.
    /// </summary>
    public struct Texts
    {
        public const string TopicBorder = "================================================================================";
        public const string Separator   = "--------------------------------------------------------------------------------";
        public const string RightArrow  = "==>";
    }
}
