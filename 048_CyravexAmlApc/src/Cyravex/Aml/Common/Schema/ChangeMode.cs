/*
 * Defines four serializable change kinds, marked as generated by the xsd tool.
 */
using System;
using System.CodeDom.Compiler;

namespace Cyravex.Aml.Common.Schema
{
    [Serializable, GeneratedCode("xsd", "4.6.1055.0")]
    public enum ChangeMode
    {
        state,
        create,
        delete,
        change,
    }
}
