/*
 * Builds a temporary application folder holding a semicolon-separated product matrix and points
 * the located assembly and configuration services at it. It then checks that the validator built
 * by the factory rejects exactly the one pairing left blank in the matrix. The finally block
 * deletes the folder even when an assertion fails.
 */
using System.IO;
using Cyravex.Base.Services;
using Cyravex.Business.Configuration;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Product.Sidoor.Core.ConfigurationValidation;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Products.Tests;

/// <summary>
/// The door-drive configurator: SidoorValidatorFactory builds its validator from the SIDOOR product matrix in the data
/// folder (a blank cell: the column's component does not go with the row's controller) and rejects that combination.
/// </summary>
[Collection("ServiceLocator")]
public class SidoorJobTests
{
    [Fact]
    public void TheValidatorRejectsAComponentThatTheMatrixMarksIncompatibleWithTheController()
    {
        var appDirectory = Directory.CreateTempSubdirectory().FullName;
        try
        {
            var matrixFolder = Directory.CreateDirectory(Path.Combine(appDirectory, "Data", "SIDOOR")).FullName;
            // CTRL-2's MOTOR-B cell is empty, which makes it the only incompatible pair. Every
            // other cell holds an x.
            File.WriteAllText(Path.Combine(matrixFolder, "SIDOOR_Produktmatrix_V1.csv"),
                "Controller;MOTOR-A;MOTOR-B\nCTRL-1;x;x\nCTRL-2;x;\n");
            var assemblyService = new Mock<IAppAssemblyService>();
            // The assembly directory, the relative data folder and the subfolder name together
            // must resolve to the folder written above.
            assemblyService.Setup(s => s.AssemblyDirectory).Returns(appDirectory);
            var configuration = new Mock<IConfiguration>();
            configuration.Setup(c => c.DataFolderPath).Returns("Data");
            var locator = new Mock<IServiceLocator>();
            locator.Setup(l => l.GetInstance<IAppAssemblyService>()).Returns(assemblyService.Object);
            locator.Setup(l => l.GetInstance<IConfiguration>()).Returns(configuration.Object);
            ServiceLocator.SetLocatorProvider(() => locator.Object);

            // The factory receives nothing directly: it reaches the matrix only through the two
            // located services.
            var validator = new SidoorValidatorFactory().CreateValidator();

            // For the blank pair, both the whole-configuration check and the per-component check
            // against the controller must fail. CTRL-1 with MOTOR-B and CTRL-2 with MOTOR-A stay
            // valid because their cells are marked.
            Assert.False(validator.IsValidConfiguration(new[] { "CTRL-2", "MOTOR-B" }));
            Assert.False(validator.IsCompatible("MOTOR-B", new[] { "CTRL-2" }));
            Assert.True(validator.IsValidConfiguration(new[] { "CTRL-1", "MOTOR-B" }));
            Assert.True(validator.IsValidConfiguration(new[] { "CTRL-2", "MOTOR-A" }));
        }
        finally
        {
            Directory.Delete(appDirectory, true);
        }
    }
}
