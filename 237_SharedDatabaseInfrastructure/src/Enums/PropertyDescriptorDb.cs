/*
 * Maps no, yes and optional to one-letter DbString codes, numbered 0 to 2; Yes uses "J".
 */
using Shared.Database.Infrastructure.Enums.Extensions;
using System.ComponentModel.DataAnnotations;

namespace Shared.Database.Infrastructure.Enums
{
    public enum PropertyDescriptorDb
    {
        [DbString("N")]
        No,
        [DbString("J")]
        Yes,
        [DbString("O")]
        Optional
    }
}
