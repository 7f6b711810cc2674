/*
 * Mutable struct grouping accessory strings, graph path values, property pairs and the target
 * module. A copy made by assignment still shares the referenced collections.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections.Generic;
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects
{
    public struct ModuleAccessories
    {
        public IEnumerable<string> Accessories { get; set; }
        public IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GraphPathValues { get; set; }
        public Dictionary<string, string> Properties { get; set; }
        public Module Target { get; set; }
    }
}
