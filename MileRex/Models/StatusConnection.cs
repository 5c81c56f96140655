/*
 * States a VPN connection can report, including an ended subscription.
 */
namespace MileRex.Models
{
    internal enum StatusConnection
    {
        Disconnect = 0,
        Connecting = 1,
        Connected = 2,
        SubscribeIsOver = 3
    }
}
