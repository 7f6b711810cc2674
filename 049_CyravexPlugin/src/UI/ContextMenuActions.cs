/*
 * The members are distinct bits that combine with |, so Mall | Information gives 0xA.
 */
using System;

namespace Cyravex.Plugin.UI;

[Flags]
public enum ContextMenuActions
{
    None = 0x1,
    Mall = 0x2,
    Certificates = 0x4,
    Information = 0x8,
}
