/*
 * Standard sender and EventArgs pair that carries no address data.
 */
namespace Cyravex.Windows.Controls.TextBlock
{
    public delegate void Ipv4AddressChangedEventHandler(object sender, System.EventArgs e);
}
