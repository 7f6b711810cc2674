/*
 * Checks cloning, equality and hashing of options and option collections. It covers value lists
 * with null entries and equal content held in separate instances.
 */
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Xunit;

namespace ConfigurationEngines.Tests;

public class OptionCloneAndHashTests
{
    [Fact]
    public void An_option_with_a_null_value_entry_clones_to_an_equal_option()
    {
        var option = new Option("O1", "G", "Voltage", new IOptionValue?[] { new OptionValue("1", "400 V"), null });

        var clone = option.Clone();

        // The null entry must survive cloning as null at the same index, and a clone must still
        // compare equal to its original.
        Assert.Null(clone.OptionValueList![1]);
        Assert.True(option.Equals(clone));
    }

    [Fact]
    public void Equal_option_collections_hash_alike()
    {
        static OptionCollection Make() => new("Motor",
            new IOption?[] { new Option("O1", "G", "Voltage", new IOptionValue?[] { new OptionValue("1", "400 V") }) }, "1LE1");

        var first = Make();
        var second = Make();

        Assert.Equal(first, second);
        Assert.Equal(first.GetHashCode(), second.GetHashCode());
        // The hash must follow the content and not the identity. Otherwise a HashSet lookup of an
        // equal but distinct collection, as in the next line, would miss.
        Assert.Equal(first.GetHashCode(), first.Clone().GetHashCode());
        Assert.Contains(second, new HashSet<IOptionCollection> { first });
    }
}
