/*
 * Holds fixed name strings used in SQL: Id, MLFB and FileReferences, plus one table name for each
 * product family or data set.
 */
namespace Siemens.Dalrilin.PmdDataLib.Database;

public static class SqlTable
{
    public const string Id = "Id";
    /// <summary>
    /// The leading underscore makes names such as _3VA1 valid unquoted SQL identifiers, which
    /// cannot begin with a digit. Tables do not map one-to-one onto PmdProductGroup: Pmd3VA has
    /// four tables here, Pmd3RB and Pmd3UF two each, and _ET200MS and _PowerSupplyControlDevices
    /// have no like-named group.
    /// </summary>
    public const string TableName_3VA1 = "_3VA1";
    public const string TableName_3VA2 = "_3VA2";
    public const string TableName_3VA5 = "_3VA5";
    public const string TableName_3VA6 = "_3VA6";
    public const string TableName_3LD = "_3LD";
    public const string TableName_3NP1 = "_3NP1";
    public const string TableName_3KF = "_3KF";
    public const string TableName_3NH = "_3NH";
    public const string TableName_3RV2 = "_3RV2";
    public const string TableName_5SY = "_5SY";
    public const string TableName_3NE = "_3NE";
    public const string TableName_3RB2 = "_3RB2";
    public const string TableName_3RB3 = "_3RB3";
    public const string TableName_3RU = "_3RU";
    public const string TableName_3UF71 = "_3UF71";
    public const string TableName_3UF70 = "_3UF70";
    public const string TableName_3RT2 = "_3RT2";
    public const string TableName_3RF = "_3RF";
    public const string TableName_3TF = "_3TF";
    public const string TableName_3NA = "_3NA";
    public const string TableName_ET200MS = "_ET200MS";
    public const string TableName_Sitop = "_Sitop";
    public const string TableName_PowerSupplyControlDevices = "_PowerSupplyControlDevices";
    public const string TableName_SinamicsProtDev = "_SinamicsProtDev";
    public const string TableName_MasterTable = "_MasterTable";
    public const string TableName_MasterTableUl = "_MasterTableUl";
    public const string TableName_TestData = "_TestData";
    public const string TableName_5SU = "_5SU";
    public const string MLFB = "MLFB";
    public const string FileReferences = "FileReferences";
}
