/*
 * Starter product designations: direct, reverse or kit, with None first.
 */
namespace Siemens.Dalrilin.CPD.Common
{
    using System.ComponentModel.DataAnnotations;

    public enum ProductDesignationStarter
    {
        None,
        DirectStarter,
        ReverseStarter,
        StarterKit
    }
}
