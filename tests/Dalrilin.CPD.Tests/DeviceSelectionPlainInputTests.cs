using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Xunit;

namespace Dalrilin.CPD.Tests;

/// <summary>
/// Device selection (090): cases on plain input.
/// </summary>
public class DeviceSelectionPlainInputTests
{
    private static readonly string[] TwoColumns = ["a", "A", "b", "B"];

    /// <summary>
    /// Data text that ends without a trailing line break: a quoted last field, an unquoted last field,
    /// a line with more fields than columns, and a line that ends with a separator.
    /// </summary>
    [Theory]
    [InlineData("A;B\r\n1;2\r\n3;4", "4")]
    [InlineData("A;B\r\n\"1\";\"2\"\r\n\"3\";\"4\"", "4")]
    [InlineData("A;B\r\n1;2\r\n3;4;5;6", "4")]
    [InlineData("A;B\r\n1;2;\r\n3;4;", "4")]
    public void CsvTable_LastLineWithoutLineBreak_ParsesEachLineAsOneRecord(string csv, string lastB)
    {
        var table = new CsvTable();

        Assert.Equal(0, table.Init(TwoColumns, null, csv));

        Assert.Equal(2, table.RowCount);
        Assert.Equal("1", table.GetField(0, "a"));
        Assert.Equal("2", table.GetField(0, "b"));
        Assert.Equal("3", table.GetField(1, "a"));
        Assert.Equal(lastB, table.GetField(1, "b"));
    }

    /// <summary>
    /// A starter below 1 A uses the limits of the lowest current step.
    /// </summary>
    [Fact]
    public void StarterBelowOneAmpere_UsesLowestCurrentStep()
    {
        Assert.Equal(60, DeviceDataET200SPStarter.GetMaximumTemperature(0.5, MountingPosition.Horizontal, StartType.Direct, false));
        Assert.Equal(50, DeviceDataET200SPStarter.GetMaximumTemperature(0.5, MountingPosition.Horizontal, StartType.Direct, true));

        // The lowest step needs a fan from 45 degrees on, so 25 degrees needs none.
        Assert.Equal("", DeviceDataET200SPStarter.GetFanMlfb(0.5, 25, MountingPosition.Horizontal, StartType.Direct));
        Assert.Equal(DeviceDataET200SPStarter.MlfbFan, DeviceDataET200SPStarter.GetFanMlfb(0.5, 45, MountingPosition.Horizontal, StartType.Direct));
    }

    /// <summary>
    /// Sizes of different types are never equal, in either direction.
    /// </summary>
    [Fact]
    public void DeviceSize_DifferentTypes_AreNotEqual()
    {
        Assert.False(DeviceSize.For3VA(630).Equals(DeviceSize.FromNumber(630)));
        Assert.False(DeviceSize.FromNumber(630).Equals(DeviceSize.For3VA(630)));
        Assert.False(DeviceSize.FromNumber(0).Equals(DeviceSize.ForFuse("NH00")));
        Assert.Equal(DeviceSize.ForFuse("NH00").Equals(DeviceSize.FromNumber(0)), DeviceSize.FromNumber(0).Equals(DeviceSize.ForFuse("NH00")));
        Assert.Equal(2, new HashSet<DeviceSize> { DeviceSize.For3VA(630), DeviceSize.FromNumber(630) }.Count);
    }

    /// <summary>
    /// A size with a letter after a zero is not a zeros-only size, so it is neither equal to one nor
    /// sorted among them.
    /// </summary>
    [Fact]
    public void FuseSizeComparer_LetterSuffixAfterZero_IsNotAZerosOnlySize()
    {
        Assert.NotEqual(0, FuseSizeComparer.Instance.Compare("NH00", "NH0X"));

        var sorted = new[] { "NH1", "NH0X", "NH0", "NH00" }.OrderBy(s => s, FuseSizeComparer.Instance).ToArray();

        Assert.Equal(["NH00", "NH0", "NH0X", "NH1"], sorted);
    }

    /// <summary>
    /// Input arguments whose voltage was never set still export a row of the header's width.
    /// </summary>
    [Fact]
    public void StandardInputArgs_VoltageNotSet_ExportsRow()
    {
        var args = new FeederDeviceFilterInputArgs();

        var csv = args.GetCsv().ToString();

        Assert.Equal(args.GetCsvHeader().ToString().Split(';').Length, csv.Split(';').Length);
    }

    /// <summary>
    /// With the default protection device type the row has as many columns as the header.
    /// </summary>
    [Fact]
    public void DriveProtectionInputArgs_DefaultProtectionDeviceType_RowMatchesHeader()
    {
        var args = new SinamicsProtectionFilterInputArgs { Voltage = new IecNetVoltage(400) };

        Assert.Equal(default, args.ProtectionDeviceType);
        Assert.Equal(args.GetCsvHeader().ToString().Split(';').Length, args.GetCsv().ToString().Split(';').Length);
    }
}
