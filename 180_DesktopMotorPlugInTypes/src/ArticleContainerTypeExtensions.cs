/*
 * Maps the three article container types to their container name strings, which other code uses to
 * look containers up.
 */
using System;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Motor.PlugIn.Types;

public static class ArticleContainerTypeExtensions
{
    /// <summary>
    /// Any enum value other than these three throws ArgumentOutOfRangeException.
    /// </summary>
    public static string ContainerName(this ArticleContainerType instance) =>
        instance switch
        {
            ArticleContainerType.Motor => "Motor",
            ArticleContainerType.Inverter => "Inverter",
            ArticleContainerType.AdapterGearbox => "AdapterGearbox",
            _ => throw new ArgumentOutOfRangeException()
        };
}
