/*
 * Models a network interface as a graph node that carries an address, network type, subnet mask,
 * running mode, virtual flag and an optional position in its article. Each setter stores the value
 * and raises a change notification that includes the previous value. GetObjectData writes the
 * PersistentAttribute properties by name, and the serialization constructor reads them back under
 * the same names.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using Cyravex.Graph;

namespace Cyravex.Business.SelectionTool.Model.Network
{
    [Serializable]
    [DebuggerDisplay("Address={Address}, Name={Name}, NetworkType={NetworkType}, IsVirtual={IsVirtual}, PositionInArticle={PositionInArticle}, RunningMode={RunningMode}, SubnetMask={SubnetMask}, Type={Type}")]
    public class NetworkInterface : Identifiable, INetworkInterface
    {
        /// <summary>
        /// Type is fixed to "NetworkInterface" here; Address, RunningMode and SubnetMask start out
        /// null.
        /// </summary>
        public NetworkInterface(string name, string networkType, int? positionInArticle, bool isVirtual = false)
        {
            Type = nameof(NetworkInterface);
            Name = name;
            NetworkType = networkType;
            PositionInArticle = positionInArticle;
            IsVirtual = isVirtual;
        }

        /// <summary>
        /// Reads the entries in the same order GetObjectData writes them. PositionInArticle is
        /// fetched as a string: a stored null comes back null and stays null, while a stored 3
        /// comes back as "3" and Convert.ToInt32 turns it into 3 again.
        /// </summary>
        protected NetworkInterface(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Address = info.GetString(nameof(Address));
            IsVirtual = info.GetBoolean(nameof(IsVirtual));
            NetworkType = info.GetString(nameof(NetworkType));
            var positionInArticle = info.GetString(nameof(PositionInArticle));
            if (string.IsNullOrEmpty(positionInArticle))
            {
                PositionInArticle = null;
            }
            else
            {
                PositionInArticle = Convert.ToInt32(positionInArticle);
            }

            RunningMode = info.GetString(nameof(RunningMode));
            SubnetMask = info.GetString(nameof(SubnetMask));
        }

        [PersistentAttribute]
        public string Address
        {
            get { return _address; }
            set
            {
                // The setter has no equality check, so every assignment raises the notification,
                // even when the value is unchanged. The old value is captured before the overwrite
                // so listeners receive it.
                var oldValue = _address;
                _address = value;
                NotifyPropertyChanged(() => Address, oldValue);
            }
        }

        [PersistentAttribute]
        public bool IsVirtual
        {
            get { return _isVirtual; }
            set
            {
                var oldValue = _isVirtual;
                _isVirtual = value;
                NotifyPropertyChanged(() => IsVirtual, oldValue);
            }
        }

        [PersistentAttribute]
        public string NetworkType
        {
            get { return _networkType; }
            set
            {
                var oldValue = _networkType;
                _networkType = value;
                NotifyPropertyChanged(() => NetworkType, oldValue);
            }
        }

        [PersistentAttribute]
        public int? PositionInArticle
        {
            get { return _positionInArticle; }
            set
            {
                var oldValue = _positionInArticle;
                _positionInArticle = value;
                NotifyPropertyChanged(() => PositionInArticle, oldValue);
            }
        }

        [PersistentAttribute]
        public string RunningMode
        {
            get { return _runningMode; }
            set
            {
                var oldValue = _runningMode;
                _runningMode = value;
                NotifyPropertyChanged(() => RunningMode, oldValue);
            }
        }

        [PersistentAttribute]
        public string SubnetMask
        {
            get { return _subnetMask; }
            set
            {
                var oldValue = _subnetMask;
                _subnetMask = value;
                NotifyPropertyChanged(() => SubnetMask, oldValue);
            }
        }

        /// <summary>
        /// The factory receives the constructor values: name, network type, position and virtual
        /// flag. CopyPropertiesTo is then called with the clone as its target.
        /// </summary>
        public override object Clone()
        {
            var clone = SolutionFactory.CreateNetworkInterface(Name, NetworkType, PositionInArticle, IsVirtual);
            this.CopyPropertiesTo(clone);

            return clone;
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // info is validated before the base class writes its own entries.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            base.GetObjectData(info, context);
            info.AddValue(nameof(Address), Address);
            info.AddValue(nameof(IsVirtual), IsVirtual);
            info.AddValue(nameof(NetworkType), NetworkType);
            // The nullable int is stored unchanged, and the serialization constructor reads it
            // through GetString, which covers both a null and a number.
            info.AddValue(nameof(PositionInArticle), PositionInArticle);
            info.AddValue(nameof(RunningMode), RunningMode);
            info.AddValue(nameof(SubnetMask), SubnetMask);
        }

        private string _address;
        private string _networkType;
        private string _runningMode;
        private int? _positionInArticle;
        private string _subnetMask;
        private bool _isVirtual;
    }
}
