using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Xunit;

namespace Cyravex.SafetyEvaluation.Tests;

/// <summary>
/// A maker's safety-value library (VDMA 66413 file) is imported as the plug-in's import menu does it: checked against
/// the library schema, read into use cases and texts, and found by order number and subsystem.
/// </summary>
public class VdmaLibraryTests
{
    private const string Library = """
        <?xml version="1.0" encoding="utf-8"?>
        <Archive>
          <Manufacturer Version="2.1"><Name>Maker</Name><DBFileName>maker.xml</DBFileName></Manufacturer>
          <Device>
            <Identifier>D1</Identifier>
            <PartNumber>ES-100</PartNumber>
            <Name Key="N1" />
            <UseCase>
              <Function><InputFunction>true</InputFunction><LogicFunction>false</LogicFunction></Function>
              <Parameter><DeviceType1><PL>PL_d</PL><SILCL>SIL_2</SILCL><TM_T1>20</TM_T1><PFH_d>2,5E-08</PFH_d></DeviceType1></Parameter>
            </UseCase>
          </Device>
          <Language>
            <LanguageKeys><LanguageDef LanguageKey="en" /></LanguageKeys>
            <Names><Name Key="N1"><Text LanguageKey="en">Emergency stop</Text></Name></Names>
          </Language>
        </Archive>
        """;

    [Fact]
    public void LibraryIsImportedAndItsUseCaseFound()
    {
        var loader = new VdmaLoader();
        var vdma = loader.Load(new MemoryStream(Encoding.UTF8.GetBytes(Library)));

        Assert.NotNull(vdma);
        Assert.Equal("maker.xml", vdma.Info.DbFileName);
        var useCase = Assert.Single(vdma.GetBestMatchUseCases("ES-100", SubsystemType.Detection));
        Assert.Equal(PerformanceLevel.PlD, useCase.DeviceType1Parameters.PL);
        Assert.Equal(SafetyIntegrityLevel.Sil2, useCase.DeviceType1Parameters.SilCl);
        Assert.Equal(new Pfhd(2.5e-8), useCase.DeviceType1Parameters.Pfhd);
        Assert.Empty(vdma.GetBestMatchUseCases("ES-100", SubsystemType.Evaluation));
        Assert.Equal("Emergency stop", vdma.LocalizeText("N1", CultureInfo.GetCultureInfo("de-DE")));

        // The built-in library comes with the program; the collection holds it first, then the imported one.
        var collection = new VdmaCollection(loader.LoadBuiltIn());
        collection.Add(vdma);
        Assert.True(collection.BuiltIn.IsBuiltIn);
        Assert.Same(vdma, collection.GetVdma("maker.xml"));
        Assert.Same(collection.BuiltIn, collection.GetVdma("siemens"));

        // A file that is not a library is refused.
        Assert.Null(loader.Load(new MemoryStream(Encoding.UTF8.GetBytes("<Catalog />"))));
    }
}
