/*
 * Represents a port as a graph association whose Source is its network interface and whose Target
 * is either a connector or, when none is given, that same interface. PlugTypeGroup and Sort are
 * written by GetObjectData under shared key constants and read back in the serialization
 * constructor. Their setters raise change notifications with the old value.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model.Network
{
    [Serializable]
    [DebuggerDisplay(
        "Type={Type}, PortId={Id}, Name={Name}, Source=(Type={Source}, Id={Source.Id}), Target=(Type={Target}, Id={Target.Id})}")]
    public class Port : IdentifiableAssociation
    {
        /// <summary>
        /// Chains to the parameterless constructor first, so Type is set before the other members.
        /// With no connector, the port points back at its own interface, so Connector then returns
        /// null unless the interface implements IConnector.
        /// </summary>
        public Port(string name, NetworkInterface networkInterface, string plugTypeGroup, int? sort, IConnector connector = null)
            : this()
        {
            Name = name;
            Source = networkInterface;
            PlugTypeGroup = plugTypeGroup;
            Sort = sort;
            Target = (INode) connector ?? networkInterface;
        }

        public Port()
        {
            Type = nameof(Port);
        }

        protected Port(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            PlugTypeGroup = info.GetString(PlugTypeGroupConst);

            // Sort is found by walking the entries rather than by a keyed lookup, so data without
            // a Sort entry leaves Sort null instead of failing. A stored boxed int and a stored
            // null both survive the int? cast.
            var enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var entry = enumerator.Current;
                if (entry.Name == SortConst)
                {
                    Sort = (int?) entry.Value;
                }
            }
        }

        public IConnector Connector
        {
            get { return Target as IConnector; }
        }

        public NetworkInterface NetworkInterface
        {
            get { return Source as NetworkInterface; }
        }

        /// <summary>
        /// PlugType group from "application preselection"
        /// </summary>
        [PersistentAttribute]
        public string PlugTypeGroup
        {
            get { return _plugTypeGroup; }
            set
            {
                var oldValue = _plugTypeGroup;
                _plugTypeGroup = value;
                NotifyPropertyChanged(() => PlugTypeGroup, oldValue);
            }
        }

        /// <summary>
        /// Sort
        /// </summary>
        [PersistentAttribute]
        public int? Sort
        {
            get { return _sort; }
            set
            {
                var oldValue = _sort;
                _sort = value;
                NotifyPropertyChanged(() => Sort, oldValue);
            }
        }

        /// <summary>
        /// Passes Connector, which is null when Target is the interface itself, so the factory gets
        /// the same arguments a connector-less construction would.
        /// </summary>
        public override object Clone()
        {
            var port = SolutionFactory.CreatePort(Name, NetworkInterface, PlugTypeGroup, Sort, Connector);
            this.CopyPropertiesTo(port);

            return port;
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            base.GetObjectData(info, context);

            info.AddValue(PlugTypeGroupConst, PlugTypeGroup);
            info.AddValue(SortConst, Sort);
        }

        public override string ToString()
        {
            // Without a network interface, the null-conditional accesses produce empty name and
            // network type segments instead of throwing.
            return "Id=" + Id
                   + ";Name=" + Name
                   + ";PlugTypeGroup=" + PlugTypeGroup
                   + ";NetworkInterfaceName=" + NetworkInterface?.Name
                   + ";NetworkTyp=" + NetworkInterface?.NetworkType;
        }

        /// <summary>
        /// Rejects any object that is not a Port, then leaves the updating itself to the base
        /// class.
        /// </summary>
        public void Update(object obj)
        {
            var npObj = obj as Port;
            if (npObj == null)
            {
                throw new ArgumentException("obj is not of type Port");
            }
            base.Update(npObj);
        }

        /// <summary>
        /// Both keys are shared by GetObjectData and the serialization constructor, so renaming one
        /// must keep writing and reading in step.
        /// </summary>
        private const string PlugTypeGroupConst = "PlugTypeGroup";
        private const string SortConst = "Sort";

        private string _plugTypeGroup;
        private int? _sort;
    }
}
