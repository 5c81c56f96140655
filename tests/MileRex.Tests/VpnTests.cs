/*
 * Checks VpnSingleton's config writing and model caching. The first model writes temp.ovpn from
 * the sample, later calls reuse that model, and invalidation forces a new one.
 */
using MileRex.Models;
using MileRex.Models.Proccess;
using System.IO;
using Xunit;

namespace MileRex.Tests
{
    public class VpnTests
    {
        [Fact]
        public void ConnectWritesTheConfigUntilTheTunnelHasReadIt()
        {
            Directory.CreateDirectory(ProcessModelBase.WorkingDirecotory);
            var file = ProcessModelBase.WorkingDirecotory + "temp.ovpn";
            var config = new Config { Ca = "CA", Cert = "CERT", Key = "KEY", Tls = null };
            var server = new JsonAdress { Fqdn = "de-1.vpn-service.example", Port = "1194" };

            // Traced: {ip} becomes the Fqdn and {port} the Port, and dev-node MileRex and
            // windows-driver tap-windows6 follow the remote line. {ca} gets a leading newline,
            // {cert} takes Cert, {secret} takes Key, and the null Tls leaves {ta} empty.
            var vpn = VpnSingleton.GetVpnModel(config, server, "remote {ip} {port}\n<ca>\n{ca}\n</ca>\n{cert}|{secret}|{ta}");
            Assert.Equal("remote de-1.vpn-service.example 1194\ndev-node MileRex\nwindows-driver tap-windows6\n<ca>\n\nCA\n</ca>\nCERT|KEY|", File.ReadAllText(file));
            // While a model exists, a call returns the same one and ignores the new server and
            // sample.
            Assert.Same(vpn, VpnSingleton.GetVpnModel(config, new JsonAdress { Fqdn = "other" }, ""));

            VpnSingleton.RemovePostStart();
            Assert.False(File.Exists(file));

            // The final invalidation leaves no model behind for other tests.
            VpnSingleton.InvalidateVpnModel();
            Assert.NotSame(vpn, VpnSingleton.GetVpnModel(config, server, ""));
            VpnSingleton.InvalidateVpnModel();
        }
    }
}
