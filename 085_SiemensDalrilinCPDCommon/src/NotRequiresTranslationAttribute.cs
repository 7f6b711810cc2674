/*
 * Field marker with no members; only its presence carries meaning.
 */
using System;
namespace Siemens.Dalrilin.CPD.Common
{
    [AttributeUsage(AttributeTargets.Field)]
    public class NotRequiresTranslationAttribute : Attribute
    {
    }
}
