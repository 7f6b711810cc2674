namespace Shared.Database.Infrastructure.Properties;

/// <summary>
/// Settings of the database files: file names relative to the folder of this assembly, where the
/// context providers look for them.
/// </summary>
internal sealed class Db
{
    public static Db Default { get; } = new Db();

    public string DbPath { get; set; } = "Sizer.db";

    public string DtbeDbPath { get; set; } = "SizerDtbe.db";
}
