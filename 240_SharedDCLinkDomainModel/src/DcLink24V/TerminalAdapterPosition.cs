/*
 * Side on which a terminal adapter sits; UNKNOWN is the enum's default value.
 */
namespace Shared.DCLink.DomainModel.DcLink24V
{
    public enum TerminalAdapterPosition
    {
        UNKNOWN,
        Left,
        Right
    }
}
