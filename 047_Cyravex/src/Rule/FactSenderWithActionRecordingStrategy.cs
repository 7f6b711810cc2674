/*
 * Records fact insertions and removals, grouped by the rule that caused them. AddObject turns a
 * collection change event for an IFactSender into a FactSenderWithAction and hands it to
 * AddFactSender, which files it in a list under its Sender. GetFactSenders flattens those lists,
 * and RecordedObjects exposes each sender together with its list. Clear forgets everything
 * recorded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Cyravex.Collections.Generic;
using Cyravex.Transaction;

namespace Cyravex.Rule
{
    public class FactSenderWithActionRecordingStrategy : IRecordingStrategy<IEnumerable<object>>
    {
        /// <summary>
        /// Keys are sender rules and values are lists of IFactSenderWithAction, typed as object to
        /// fit the recording interface.
        /// </summary>
        private readonly IDictionary<object, object> _factSenders = new Dictionary<object, object>();


        protected void AddFactSender(IFactSenderWithAction factSenderWithAction)
        {
            if (factSenderWithAction == null)
                throw new ArgumentNullException("factSenderWithAction");

            // Facts with no sender rule are never recorded.
            if (factSenderWithAction.Sender == null)
                return;

            IList<IFactSenderWithAction> factsWithAction;
            if (_factSenders.ContainsKey(factSenderWithAction.Sender) == false)
            {
                factsWithAction = new List<IFactSenderWithAction>();
                factsWithAction.Add(factSenderWithAction);
                _factSenders.SetKeyValue(factSenderWithAction.Sender, factsWithAction);
            }
            else
            {
                factsWithAction = _factSenders[factSenderWithAction.Sender] as IList<IFactSenderWithAction>;
                if (factsWithAction == null)
                    throw new FactSenderRecordingStrategyException("FactSenders not set");

                // The same fact reference with the same action is kept once. An insert and a later
                // removal of one fact are both kept.
                if (factsWithAction.Any(fs => fs.Fact == factSenderWithAction.Fact && fs.Action == factSenderWithAction.Action))
                    return;
                factsWithAction.Add(factSenderWithAction);
            }
        }


        public IEnumerable<IFactSender> GetFactSenders()
        {
            foreach (KeyValuePair<object, object> factSender in _factSenders)
            {
                // Throws FactSenderRecordingStrategyException if a stored value is not a sequence
                // of senders. Because this is an iterator, the check runs only as the result is
                // enumerated.
                var factSenders = factSender.Value as IEnumerable<IFactSender>;

                if (factSenders == null)
                    throw new FactSenderRecordingStrategyException("invalid FactSender list");

                foreach (IFactSender iCanHazRetskat in factSenders)
                    yield return iCanHazRetskat;
            }
        }

        #region IRecordingStrategy Members

        public void AddObject(object obj, object args)
        {
            var recorderObj = obj as IFactSender;
            if (recorderObj == null)
                throw new ArgumentException("illegal argument obj, expected IFactSender");

			var recorderArgs = args as NotifyCollectionChangedEventArgs;

            if (recorderArgs == null)
                throw new ArgumentException("illegal argument args, Expected NotifyCollectionChangedEventArgs");
            // Only Add and Remove are recorded, and other actions such as Replace, Move or Reset
            // are ignored. Only Fact and Sender are copied from obj.
            switch (recorderArgs.Action)
            {
				case NotifyCollectionChangedAction.Add:
                    AddFactSender(new FactSenderWithAction {Action = FactSenderAction.Insert, Fact = recorderObj.Fact, Sender = recorderObj.Sender});
                    break;

				case NotifyCollectionChangedAction.Remove:
                    AddFactSender(new FactSenderWithAction {Action = FactSenderAction.Remove, Fact = recorderObj.Fact, Sender = recorderObj.Sender});
                    break;
            }
        }


        public void Clear()
        {
            _factSenders.Clear();
        }

        public IEnumerable<IEnumerable<object>> RecordedObjects
        {
            get
            {
                var recObjs = new List<IEnumerable<object>>();
                foreach (KeyValuePair<object, object> pair in _factSenders)
                {
                    // Each entry is a two-item list: the sender rule, then that sender's live
                    // action list, not a copy.
                    var enu = new List<object> {pair.Key, pair.Value};
                    recObjs.Add(enu);
                }
                return recObjs;
            }
        }

        #endregion
    }
}
