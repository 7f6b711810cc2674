using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Talnedor.Product.SizerConfigurator.Helpers;
using Cyravex.Windows.Extensions.ComponentOne.Zip;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Products.Tests;

/// <summary>
/// The drive-sizing hand-off (SizerHelper, in the order SizerConfiguratorViewModel runs it): the basis configuration is
/// written as a real .sztst archive, decoded to the project file the sizing program opens, and the program is started
/// on that file. The registry holds no sizing program here, so the program path is a small stand-in script.
/// </summary>
public class SizerHandOffJobTests : IDisposable
{
    private readonly string _root = Path.Combine(Path.GetTempPath(), "sizer-handoff-" + Guid.NewGuid().ToString("N"));
    private readonly string _previousDirectory = Directory.GetCurrentDirectory();

    public SizerHandOffJobTests()
    {
        Directory.CreateDirectory(_root);
        // CreateAndGetTempFolder works below the process's working directory.
        Directory.SetCurrentDirectory(_root);
    }

    public void Dispose()
    {
        Directory.SetCurrentDirectory(_previousDirectory);
        Directory.Delete(_root, true);
    }

    [Fact]
    public void TheConfigurationReachesTheSizingProgramAsASztstFile()
    {
        var zipService = new ZipService();
        var settings = Mock.Of<IAppSettings>(s => s.AppVersion == "7.1.0");

        var tempFolder = SizerHelper.CreateAndGetTempFolder();
        SizerHelper.CreateBasisSizerConfigurationXml(tempFolder, settings);
        SizerHelper.CreateSizerBasisConfigurationZip(tempFolder, zipService);
        var storedConfiguration = SizerHelper.GetEncryptedBasisSizerConfiguration(tempFolder);
        Assert.NotEmpty(storedConfiguration);

        var projectPath = Path.Combine(tempFolder, "Sizer project", "Drive" + SizerConstants.Extension);
        Assert.True(SizerHelper.DecodeConfigurationToSizerProject(projectPath, storedConfiguration));

        // The project file is the archive with the metadata that names this program and its version.
        Assert.True(SizerHelper.UnpackConfigurationFile(projectPath, zipService));
        var metaData = XElement.Load(Path.Combine(Path.GetDirectoryName(projectPath)!, SizerConstants.MetaDataXml));
        XNamespace xs = SizerConstants.SiemensNamespace;
        var caller = metaData.Element(xs + "caller")!;
        Assert.Equal("TIA Selection Tool", caller.Attribute("name")!.Value);
        Assert.Equal("7.1.0", caller.Attribute("version")!.Value);

        if (OperatingSystem.IsWindows())
        {
            return; // the stand-in program below is a shell script
        }

        // The sizing program gets the project path as one argument and is waited for.
        var received = Path.Combine(_root, "received.txt");
        var program = Path.Combine(_root, "sizer.sh");
        File.WriteAllText(program, $"#!/bin/sh\nsleep 1\nprintf '%s' \"$#:$1\" > '{received}'\n");
        Process.Start("chmod", $"+x \"{program}\"")!.WaitForExit();

        Assert.True(SizerHelper.StartSizer(projectPath, program));
        Assert.Equal("1:" + projectPath, File.ReadAllText(received));
    }

    [Fact]
    public void NoArchiveIsHandedOnWithoutTheMetadata()
    {
        var tempFolder = SizerHelper.CreateAndGetTempFolder();
        SizerHelper.CreateSizerBasisConfigurationZip(tempFolder, new ZipService());

        Assert.Equal(string.Empty, SizerHelper.GetEncryptedBasisSizerConfiguration(tempFolder));
        Assert.False(File.Exists(Path.Combine(tempFolder, SizerConstants.BasisConfiguration)));
    }

    [Fact]
    public void TheSizingProgramsVersionIsReadFromItsDisplayVersion()
    {
        Assert.Equal(3.13, SizerHelper.GetSizerVersion("3.13"));
        Assert.Equal(3.13, SizerHelper.GetSizerVersion("V3,13 SP1"));
        Assert.True(SizerHelper.GetSizerVersion("V3,12") < SizerConstants.MinimalSizerVersion);
        Assert.Equal(0, SizerHelper.GetSizerVersion("none"));
    }
}
