namespace MileRex.Resource
{
    /// <summary>
    /// AppDriverName is matched against network interface names to find the tunnel adapter, so it
    /// must equal the name passed to tapctl when creating it.
    /// </summary>
    public static class StringResource
    {
        public static readonly string AppName = "MileRex";
        public static readonly string AppDriverName = "MileRex";
        public static readonly string Api = @"https://api.vpn-service.example/";
        public static readonly string Accounts = @"https://accounts.vpn-service.example/avatar/";
        public static readonly string Update = @"https://api.vpn-service.example/clients/windows.json";
        public static readonly string UpdateFileName = @"https://api.vpn-service.example/clients/";
    }
}
