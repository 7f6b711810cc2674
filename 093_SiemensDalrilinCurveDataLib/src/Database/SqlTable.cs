/*
 * Table and column names as constants whose values equal their own identifiers through nameof, so
 * renaming a constant also changes its string value.
 */
namespace Siemens.Dalrilin.CurveDataLib.Database;

public static class SqlTable
{
    public const string Id = nameof(Id);
    public const string Type = nameof(Type);
    public const string Protector = nameof(Protector);
    public const string Json = nameof(Json);
    public const string Data = nameof(Data);
    public const string Header = nameof(Header);
    public const string FileName = nameof(FileName);
    public const string OriginalFileName = nameof(OriginalFileName);
    public const string CurveDataId = nameof(CurveDataId);
    public const string CurveData = nameof(CurveData);
    public const string CurveAssociation = nameof(CurveAssociation);
}
