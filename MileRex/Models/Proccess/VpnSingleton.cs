/*
 * Keeps at most one VpnModel for the whole process. The first GetVpnModel call builds it; later
 * calls return that instance and ignore their arguments until InvalidateVpnModel disconnects it
 * and clears it.
 */
namespace MileRex.Models.Proccess
{
    internal static class VpnSingleton
    {
        static VpnModel _vpn;

        public static VpnModel GetVpnModel(Config config, JsonAdress adress, string sample)
        {
            if (_vpn == null)
            {
                _vpn = new VpnModel(config, adress, sample);
            }

            return _vpn;
        }

        public  static void InvalidateVpnModel()
        {
            if (_vpn != null)
            {
                _vpn.Disconnect();
                _vpn = null;
            }
        }

        public static void RemovePostStart()
        {
            if(_vpn != null)
            {
                _vpn.RemovePostStart();
            }
        }
    }
}
