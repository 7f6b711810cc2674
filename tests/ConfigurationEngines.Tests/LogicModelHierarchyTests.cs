/*
 * Writes two encrypted logic model files, one at the root and one in a "sizer/" hierarchy folder.
 * It then checks that the file-based model factory lists both in the root's attribute network. The
 * factory must also report that a folder name and a model name exist and that an unknown name does
 * not.
 */
using System.Security.Cryptography;
using System.Text;
using com.siemens.pridarex.logikleser.modell;
using Xunit;

namespace ConfigurationEngines.Tests;

public class LogicModelHierarchyTests
{
    // Model files in the reader's file format, encrypted with the reader's placeholder key.
    private static void WriteModel(string root, string hierarchy, string attribute, params string[] logic)
    {
        // The hierarchy becomes a subfolder of root, and an empty hierarchy puts the file directly
        // in root.
        var path = Path.Combine(root, hierarchy, attribute + ".mlfw");
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        using var aes = Aes.Create();
        aes.Key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_32_BYTES_LONG___");
        aes.IV = Encoding.ASCII.GetBytes("IV_PLACEHOLDER__");
        // The plaintext is the model text built by LogicModelTests.Model. It is encrypted in CBC
        // mode with the given IV and the default PKCS7 padding.
        File.WriteAllBytes(path, aes.EncryptCbc(Encoding.UTF8.GetBytes(LogicModelTests.Model(hierarchy, attribute, "String", logic)), aes.IV));
    }

    [Fact]
    public void Models_in_a_hierarchy_folder_belong_to_the_network_and_the_folder_exists()
    {
        // A fresh GUID folder per run keeps runs apart, and the finally block deletes the folder
        // even when an assertion fails.
        var root = Path.Combine(Path.GetTempPath(), "mlfw-" + Guid.NewGuid().ToString("N"));
        try
        {
            WriteModel(root, "", "mlfbLength", "A\t1*\t16");
            WriteModel(root, "sizer/", "configRange", "A\t1*\t[1][L][E]");
            var factory = new Modellfabrik(Modellfabrik.TEXTDATEI, root + "/");

            // An empty name asks for the network from the root. Each entry is a model's text,
            // which is why the check matches the header lines with StartsWith.
            List<string> network = factory.getAttributsnetz("");

            Assert.Equal(2, network.Count);
            Assert.Contains(network, m => m.StartsWith("Hierarchy:\tsizer/\nAttribute:\tconfigRange\n"));
            Assert.True(factory.existiert("sizer"));
            Assert.True(factory.existiert("mlfbLength"));
            Assert.False(factory.existiert("missing"));
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }
}
