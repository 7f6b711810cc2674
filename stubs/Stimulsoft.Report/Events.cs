// Stand-in for the Stimulsoft report engine (Stimulsoft.Report.Events), written from its callers: the event
// arguments that report code fills with a component's value.
namespace Stimulsoft.Report.Events
{
    public class StiValueEventArgs : EventArgs
    {
        public object Value { get; set; }
    }

    public class StiGetValueEventArgs : EventArgs
    {
        public string Value { get; set; }
        public bool StoreToPrinted { get; set; }
    }

    public delegate void StiValueEventHandler(object sender, StiValueEventArgs e);
    public delegate void StiGetValueEventHandler(object sender, StiGetValueEventArgs e);
}
