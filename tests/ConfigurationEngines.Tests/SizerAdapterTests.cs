/*
 * Writes the adapter's data folder beside the test binaries, then asks the configurator for the
 * status of two order numbers under a water-cooling context. The mapping file joins context name
 * and value as "CoolingMethod_Water" and maps that to the pseudo option ~WATER. The pseudo-option
 * model turns ~WATER into +Q01, and the existence model rules out 1LE2 with +Q01. 1LE4 therefore
 * comes out valid, and 1LE2 invalid with Q01 named in the message.
 */
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Xunit;

namespace ConfigurationEngines.Tests;

public class SizerAdapterTests
{
    /// <summary>
    /// Writes the adapter's data folder beside it as the program ships it: model files (.mlfw, in
    /// the reader's file format, so encrypted with the reader's placeholder key), the mapping of
    /// context values to pseudo options and the (empty) text field and winding tables.
    /// </summary>
    private static void WriteEngineData()
    {
        // The folders are created if missing and the files overwritten, so every run reads exactly
        // this data.
        var root = Path.Combine(AppContext.BaseDirectory, "MLFWConfigEngine");
        Directory.CreateDirectory(Path.Combine(root, "jsonFiles"));
        Directory.CreateDirectory(Path.Combine(root, "WindingData"));
        File.WriteAllText(Path.Combine(root, "jsonFiles", "TextFieldIdMapping.json"), "{}");
        File.WriteAllText(Path.Combine(root, "jsonFiles", "MappingConfigContextToPseudoOptions.json"), """{ "CoolingMethod_Water": "~WATER" }""");
        File.WriteAllText(Path.Combine(root, "WindingData", "MLFW-CE_Winding_Data_Mapping.csv"), "header\n");
        var models = Path.Combine(root, "mlfw", "siemens");
        // A length of 4 matches the four-character order numbers 1LE4 and 1LE2.
        WriteModel(models, "", "mlfbLength", "String", "A\t1*\t4");
        // The range allows 1, L and E followed by 2 or 4 in the fourth place.
        WriteModel(models, "sizer/", "configRange", "String", "A\t1*\t[1][L][E][24]");
        WriteModel(models, "", "optionDescription", "String", "A\t1*\t-");
        WriteModel(models, "", "productCodeVerbose", "String", "A\t1LE2*\t1LE2~_EXPLICIT_O", "A\t1LE4*\t1LE4~_EXPLICIT_O");
        // Water cooling brings option Q01, which the 2-pole motor does not have.
        WriteModel(models, "sizer/", "ConfigContextPseudoOptions", "String", "A\t1LE*\t", "A|2\t1LE*~WATER\t+Q01");
        // Every 1LE code exists (1), and a second layer sets 1LE2 codes carrying +Q01 to 0.
        WriteModel(models, "", "existence", "Existence", "A\t1LE*\t1", "A|2\t1LE2*+Q01\t0");
    }

    /// <summary>
    /// Writes one model file under folder/hierarchy. It uses the same text and encryption as the
    /// hierarchy tests, but the model type is a parameter here.
    /// </summary>
    private static void WriteModel(string folder, string hierarchy, string attribute, string type, params string[] logic)
    {
        var text = LogicModelTests.Model(hierarchy, attribute, type, logic);
        var path = Path.Combine(folder, hierarchy, attribute + ".mlfw");
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        using var aes = Aes.Create();
        aes.Key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_32_BYTES_LONG___");
        aes.IV = Encoding.ASCII.GetBytes("IV_PLACEHOLDER__");
        File.WriteAllBytes(path, aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV));
    }

    [Fact]
    public void Status_reads_the_logic_models_and_checks_the_order_number_under_the_context()
    {
        WriteEngineData();
        var configurator = new MitaNia.SizerAdapter.Configurator();
        var context = new ConfigContext(new Dictionary<string, object> { ["CoolingMethod"] = "Water" });
        var culture = CultureInfo.GetCultureInfo("en-US");

        var fourPoles = configurator.GetStatus(new OrderNumbers("1LE4", new List<IOrderNumberWithQuantity>(), "1LE4"), context, culture, CancellationToken.None);
        var twoPoles = configurator.GetStatus(new OrderNumbers("1LE2", new List<IOrderNumberWithQuantity>(), "1LE2"), context, culture, CancellationToken.None);

        Assert.Equal(ResultState.Valid, fourPoles.ResultStatus.State);
        Assert.Equal(ResultState.Invalid, twoPoles.ResultStatus.State);
        Assert.Contains("Q01", twoPoles.ResultStatus.Message);
    }
}
