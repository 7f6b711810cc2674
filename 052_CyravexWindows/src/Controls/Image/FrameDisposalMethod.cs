/*
 * GIF frame disposal codes 0 to 3, so a raw field value casts directly.
 */
namespace Cyravex.Windows.Controls.Image
{

    // http://www.w3.org/Graphics/GIF/spec-gif89a.txt - Section 23
    public enum FrameDisposalMethod
    {

        Replace = 0x00,
        Combine = 0x01,
        RestoreBackground = 0x02,
        RestorePrevious = 0x03

    }

}
