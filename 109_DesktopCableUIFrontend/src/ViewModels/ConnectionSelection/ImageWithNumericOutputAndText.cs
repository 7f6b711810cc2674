/*
 * Immutable pair of an image identifier and a named numeric output value, both set once in the
 * constructor.
 */
using Desktop.Common.Infrastructure.Commons.NumericValue;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection
{
    public sealed class ImageWithNumericOutputAndText
    {
        public string ImageId { get; }
        public NumericOutputValueWithName Value { get; }

        public ImageWithNumericOutputAndText(string imageId, NumericOutputValueWithName value)
        {
            this.ImageId = imageId;
            this.Value = value;
        }
    }
}
