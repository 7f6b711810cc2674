/*
 * Context menu actions as bit flags; each member uses a distinct bit, so values combine.
 */
using System;

namespace Cyravex.Plugin.Wpf.Controls;

[Flags]
public enum ContextMenuActions
{
    None = 0x01,
    Mall = 0x02,
    Certificates = 0x04,
    Information = 0x08,
}
