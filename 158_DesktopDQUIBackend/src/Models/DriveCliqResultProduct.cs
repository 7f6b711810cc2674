/*
 * Immutable holder pairing an Mlfb with an ImageId, both stored as given by the constructor.
 */
namespace Desktop.DQ.UI.Backend.Models;

public class DriveCliqResultProduct
{
    public string Mlfb { get; }
    public string ImageId { get; }
    public DriveCliqResultProduct(string mlfb, string imageId)
    {
        Mlfb = mlfb;
        ImageId = imageId;
    }
}
