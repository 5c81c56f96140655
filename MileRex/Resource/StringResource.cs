using System.Configuration;

namespace MileRex.Resource
{
    /// <summary>
    /// AppDriverName is matched against network interface names to find the tunnel adapter, so it
    /// must equal the name passed to tapctl when creating it. App.config's "Api" sets the service's
    /// address, and the update addresses are built on it.
    /// </summary>
    public static class StringResource
    {
        public static readonly string AppName = "MileRex";
        public static readonly string AppDriverName = "MileRex";
        public static readonly string Api = ConfigurationManager.AppSettings["Api"] ?? @"https://api.vpn-service.example/";
        public static readonly string Accounts = @"https://accounts.vpn-service.example/avatar/";
        public static readonly string Update = Api + "clients/windows.json";
        public static readonly string UpdateFileName = Api + "clients/";
    }
}
