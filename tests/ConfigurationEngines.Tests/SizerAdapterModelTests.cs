/*
 * Checks the adapter's Option, OptionCollection and OrderNumbers models. Clones must equal their
 * originals, including an option built without a value list. Order numbers with no primary number
 * must still be usable in a hash set.
 */
using MitaNia.SizerAdapter.Models;
using Siemens.Sizer.ConfigurationEngineInterface;
using Xunit;

namespace ConfigurationEngines.Tests;

public class SizerAdapterModelTests
{
    /// <summary>
    /// The selected value is a separate instance with the same content as the G26 entry, so
    /// equality between an option and its clone has to compare by content.
    /// </summary>
    private static Option Brake() =>
        new Option("O_BRAKE", "Brake", "Brake", new List<IOptionValue>
        {
            new OptionValue("NON", "none", true, true, null, null),
            new OptionValue("G26", "brake", true, true, new OrderNumberWithQuantity("brake", "Siemens", "2LM8", 1), null)
        }, new OptionValue("G26", "brake", true, true, new OrderNumberWithQuantity("brake", "Siemens", "2LM8", 1), null), RenderTypes.Choice);

    [Fact]
    public void Cloned_options_equal_their_originals()
    {
        var option = Brake();
        Assert.True(option.Equals(option.Clone()));

        // an option without a value list, as the constructor allows
        var bare = new Option("O_TEXT", "Text", "Text");
        Assert.True(bare.Equals(bare.Clone()));
    }

    [Fact]
    public void Cloned_option_collection_equals_its_original()
    {
        // OptionCollection is reached by reflection through its full name. It is created with a
        // (name, options, order number) constructor, and Activator throws if no constructor
        // matches these arguments.
        var type = typeof(Option).Assembly.GetType("MitaNia.SizerAdapter.OptionCollection")!;
        var collection = (IOptionCollection)Activator.CreateInstance(type, "Options", (IReadOnlyList<Option>)new List<Option> { Brake() }, "1LE10000AB123456")!;

        Assert.True(collection.Equals(collection.Clone()));
    }

    [Fact]
    public void Order_numbers_without_a_primary_number_can_be_a_set_member()
    {
        // Adding to a HashSet calls GetHashCode, which must handle a null primary order number.
        var set = new HashSet<OrderNumbers> { new OrderNumbers(null, new List<IOrderNumberWithQuantity>(), "1LE1") };

        Assert.Single(set);
    }
}
