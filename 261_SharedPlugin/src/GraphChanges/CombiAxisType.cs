/*
 * Value record pairing an axis id with a combi slot type and a master flag.
 */
using System;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Plugin.GraphChanges;

public sealed record CombiAxisType(string AxisId, CombiSlotType Type, bool IsMaster);
