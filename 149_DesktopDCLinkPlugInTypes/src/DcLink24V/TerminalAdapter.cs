/*
 * Pairs a terminal adapter position with a line-module membership flag.
 */
using Shared.DCLink.DomainModel.DcLink24V;

namespace Desktop.DCLink.PlugIn.Types.DcLink24V;

/// <summary>
/// As a positional record, two instances are equal when both values match.
/// </summary>
public sealed record TerminalAdapter(TerminalAdapterPosition Position, bool BelongsToLineModule);
