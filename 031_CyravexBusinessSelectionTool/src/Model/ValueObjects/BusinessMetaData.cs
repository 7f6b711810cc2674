/*
 * Groups two value structs that describe network interfaces and their ports.
 */
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Model.ValueObjects
{
    public class BusinessMetaData
    {
        #region nested types

        public struct NetworkInterface
        {
            /// <summary>
            /// Chaining to this() zero-initializes every member first. Ports then gets an empty
            /// list, while default(NetworkInterface) leaves Ports null. Copies of the struct share
            /// the same Ports list.
            /// </summary>
            public NetworkInterface(string name, string networkType) : this()
            {
                Name        = name;
                NetworkType = networkType;

                Ports = new List<Port>();
            }

            public bool        IsVirtual   { get; set; }
            public string      Name        { get; private set; }
            public string      NetworkType { get; private set; }
            public IList<Port> Ports       { get; set; }
            public int?        Sort        { get; set; }
        }

        public struct Port
        {
            /// <summary>
            /// Port values can be set only through this constructor because its setters are
            /// private.
            /// </summary>
            public Port(string name, string plugTypeGroup, int sort) : this()
            {
                Name          = name;
                PlugTypeGroup = plugTypeGroup;
                Sort          = sort;
            }

            public string Name          { get; private set; }
            public string PlugTypeGroup { get; private set; }
            public int    Sort          { get; private set; }
        }
        #endregion nested types
    }

}
