/*
 * Small tests of helpers across the library: the publish/subscribe provider, copy naming, delegate
 * wrappers, checks for numeric text, reading values through a lambda, property grid header flags,
 * and the simple archive format.
 */
using Cyravex.DesignPatterns;
using Cyravex.IO;
using Cyravex.PropertyGrid;
using Xunit;

namespace Cyravex.Tests;

public class HelperTests
{
    private static void Ignore(int value)
    {
    }

    private static bool IsPositive(int value) => value > 0;

    [Fact]
    public void Publish_honours_filters_and_lets_a_handler_unsubscribe_itself()
    {
        var provider = new PublisherSubscribtionProvider<int>();
        var received = new List<int>();
        // Publish(-1) is skipped by this filtered handler while once adds -100 and unsubscribes
        // itself. Publish(5) then reaches only the filtered handler, which gives [-100, 5].
        provider.Subscribe(received.Add, m => m > 0);
        Action<int> once = null;
        once = m =>
        {
            received.Add(-100);
            provider.Unsubscribe(once);
        };
        provider.Subscribe(once);

        provider.Publish(-1);
        provider.Publish(5);

        Assert.Equal(new[] { -100, 5 }, received);
    }

    [Fact]
    public void Copy_names_with_regex_characters_get_the_next_free_counter()
    {
        // The brackets in the base name are special characters in a regular expression. With
        // "Copy" and "Copy (2)" taken, the next free counter is 3.
        var name = NameHelper.CreateName("Drive [A]", "Copy", new[] { "Drive [A]", "Drive [A] - Copy", "Drive [A] - Copy (2)" });

        Assert.Equal("Drive [A] - Copy (3)", name);
    }

    [Fact]
    public void Wrappers_of_a_static_method_match_that_method()
    {
        // Ignore and IsPositive are static methods, so the wrappers hold no target object.
        Assert.True(new NormalizedAction<int>(Ignore).IsOfInstance<int>(Ignore));
        Assert.True(new NormalizedFunc<int>(IsPositive).IsOfInstance<int>(IsPositive));
        Assert.True(new NormalizedPredicate<int>(IsPositive).IsOfInstance<int>(IsPositive));
    }

    [Fact]
    public void Empty_text_is_not_numeric()
    {
        Assert.False(NumericStringHelper.IsNumeric(""));
        Assert.True(NumericStringHelper.IsNumeric("1.5"));
    }

    [Fact]
    public void Value_is_read_through_a_captured_struct()
    {
        var span = TimeSpan.FromMinutes(90);

        // 90 minutes is 1 hour and 30 minutes, so Hours is 1, and with -1 as the fallback the read
        // still gives 1.
        Assert.Equal(1, ObjectHelper.TryGetValue(() => span.Hours));
        Assert.Equal(1, ObjectHelper.TryGetValue(() => span.Hours, -1));
    }

    [Fact]
    public void Header_visibility_stored_as_bool_is_read()
    {
        var container = new KeyValueContainer<string, object>();
        // The flag is stored as a bool false and must be read back as false.
        container[PropertyGridHeader.ValueIsAdditionalHeader1Visible] = false;

        Assert.False(new PropertyGridHeader(container).IsAdditionalHeader1Visible);
    }

    [Fact]
    public void Archive_entry_with_a_partly_filled_buffer_is_read_back_in_line()
    {
        using var stream = new MemoryStream();
        var writer = new SimpleArchiveWriter(stream);
        // The buffer has six bytes but a length of 3, so only 1, 2 and 3 belong to the entry, and
        // b.bin must be read right after them.
        writer.Write(SimpleArchiveFactory.CreateTuple("a.bin", new byte[] { 1, 2, 3, 0, 0, 0 }, 3));
        writer.Write(SimpleArchiveFactory.CreateTuple("b.bin", new byte[] { 4 }, 1));
        stream.Position = 0;

        var read = new SimpleArchive().ReadTuples(stream).Select(t => (t.Path, t.Buffer)).ToList();

        Assert.Equal(new[] { ("a.bin", new byte[] { 1, 2, 3 }), ("b.bin", new byte[] { 4 }) }, read);
    }
}
