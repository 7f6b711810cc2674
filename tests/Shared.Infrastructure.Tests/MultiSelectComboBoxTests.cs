/*
 * Tests that the Any entry and single values in the multi-select combo box view model exclude each
 * other. It checks the selection flags, the list passed to the change callback and the joined
 * display text.
 */
using System.Globalization;
using Desktop.Common.UI.DataTypes;
using Shared.Common.Infrastructure.Globalization;
using Xunit;

namespace Shared.Infrastructure.Tests;

public class MultiSelectComboBoxTests
{
    sealed class NoTranslation : ISizerGlobalization
    {
        /// <summary>
        /// Returns the id unchanged, so display text equals the text ids and the joined text can be
        /// compared with "A, B" directly.
        /// </summary>
        public string GetTranslatedText(string id, CultureInfo culture, bool returnIdIfNotFound = true) => id;
        public string GetTranslatedText(string id, bool returnIdIfNotFound = true) => id;
        public CultureInfo GetCurrentCulture() => CultureInfo.InvariantCulture;
    }

    [Fact]
    public void AnyAndSingleValuesExcludeEachOther()
    {
        IReadOnlyList<string> notified = null;
        var vm = new MultiSelectComboBoxViewModel(
            [new("Any", true), new("A", false), new("B", false)], "Any", ", ", s => notified = s, new NoTranslation());
        bool Selected(string id) => vm.ValueList.Single(v => v.TextId == id).IsSelected;
        void Set(string id, bool on) => vm.ValueList.Single(v => v.TextId == id).IsSelected = on;

        // Selecting a single value must clear Any, and the callback receives the selected ids in
        // list order.
        Set("A", true);
        Set("B", true);
        Assert.False(Selected("Any"));
        Assert.Equal(["A", "B"], notified);
        Assert.Equal("A, B", vm.TextOfAllSelectedValues);

        Set("Any", true);
        Assert.Equal(["Any"], notified);

        Set("Any", false); // deselecting the last value reselects Any
        Assert.True(Selected("Any"));
        // Selecting and then clearing A leaves nothing selected, which falls back to Any again and
        // notifies just Any.
        Set("A", true);
        Set("A", false);
        Assert.True(Selected("Any"));
        Assert.Equal(["Any"], notified);
    }
}
