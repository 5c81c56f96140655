using MileRex.Models;
using MileRex.Resource;
using Newtonsoft.Json;
using RestSharp;

namespace MileRex.Utils
{
    /// <summary>
    /// Calls to the VPN service. A refused or failed call gives null, so callers can report it.
    /// </summary>
    internal static class RequestUtils
    {
        public static JsonLoginResult Login(string email, string password)
        {
            var request = new RestRequest("login", Method.POST);
            request.AddJsonBody(new { email, password });
            return Execute<JsonLoginResult>(StringResource.Api, request);
        }

        /// <summary>
        /// A call after login; resource is the service's path, the user info unless told.
        /// </summary>
        public static T GetRequestFromToken<T>(string token, string resource = "userinfo")
        {
            var request = new RestRequest(resource);
            request.AddHeader("Authorization", "Bearer " + token);
            return Execute<T>(StringResource.Api, request);
        }

        public static T GetRequest<T>(string url) => Execute<T>(url, new RestRequest());

        /// <summary>
        /// The address comes back as plain text; a failed lookup leaves Ip null.
        /// </summary>
        public static JsonIp GetIpWithoutAPI(string url)
        {
            var response = new RestClient(url).Execute(new RestRequest());
            return new JsonIp { Ip = response.IsSuccessful ? response.Content.Trim() : null };
        }

        static T Execute<T>(string url, RestRequest request)
        {
            var response = new RestClient(url).Execute(request);
            return response.IsSuccessful ? JsonConvert.DeserializeObject<T>(response.Content) : default(T);
        }
    }
}
