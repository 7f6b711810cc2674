/*
 * Builds logic models as text and completes a partial order code against them by brute force. The
 * models are held in an in-memory model factory, so no files are involved.
 */
using com.siemens.mlfw.bfpf;
using com.siemens.pridarex.logikleser.modell;
using Xunit;

namespace ConfigurationEngines.Tests;

public class LogicModelTests
{
    /// <summary>
    /// A model is four header lines (Hierarchy, Attribute, Type, "Logic:") followed by one
    /// tab-separated rule per line and a final newline. The other tests encrypt this same text into
    /// files.
    /// </summary>
    internal static string Model(string hierarchy, string attribute, string type, params string[] logic) =>
        $"Hierarchy:\t{hierarchy}\nAttribute:\t{attribute}\nType:\t{type}\nLogic:\n" + string.Join("\n", logic) + "\n";

    /// <summary>
    /// The existence model has two layers: every 1LE1 code exists (1), and a second rule sets codes
    /// matching the comma pattern that end in 6 to 0.
    /// </summary>
    internal static List<string> Models() =>
    [
        Model("", "mlfbLength", "String", "A\t1*\t16"),
        Model("", "existence", "Existence", "A\t1LE1*\t1", "A|2\t1LE1,,,-,,,,,-,,,6\t0"),
        Model("sizer/", "productRangeMlfwConfigEngine", "String", "A\t1LE1*\t[1][L][E][1][0][0][0][0][A][B][1][2][3][4][5][56]"),
        Model("", "productCodeVerbose", "String", "A\t1LE10000AB123455\t1LE10000AB123455", "A\t1LE10000AB123456\t1LE10000AB123456"),
    ];

    [Fact]
    public void Brute_force_keeps_only_the_order_codes_the_logic_lets_exist()
    {
        var factory = new Modellfabrik(Modellfabrik.PUFFERSPEICHER);
        // put loads the model texts straight into the factory.
        factory.put(Models());

        // The last position may be 5 or 6 by range, but the later existence layer rules 6 out.
        string prepared = BfpfPreparation.requestPreparation("1LE1000-0AB12-345,");
        string result = BfpfBruteForce.possibilities(prepared, factory, 50000, new BfpfDebugStuff(BfpfDebugStuff.NOTHING), 2);

        // Only the last position is left open. The range offers 5 and 6, and the existence layer
        // sets 1LE10000AB123456 to 0, so only [5] remains.
        Assert.Equal("1LE10000AB12345[5]", result);
        Assert.Equal("0", factory.get("existence").getWert("1LE10000AB123456"));
    }
}
