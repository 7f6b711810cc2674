/*
 * Side that a cable aligns to; Left is zero and so the default.
 */
namespace Shared.DCLink.DomainModel.Enums
{
    public enum CableAlignment
    {
        Left,
        Right
    }
}
