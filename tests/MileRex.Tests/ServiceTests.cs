/*
 * Service calls run against the server from the StubServer fixture. They cover login, the
 * token-based calls and the update manifest, plus how failures surface as nulls and as login page
 * messages.
 */
using MileRex.Models;
using MileRex.Navigation;
using MileRex.Resource;
using MileRex.Utils;
using MileRex.ViewModels;
using System.Collections.Generic;
using Xunit;

namespace MileRex.Tests
{
    public class ServiceTests : IClassFixture<StubServer>
    {
        [Fact]
        public void LoginGivesATokenWhoseCallsFillTheModels()
        {
            // Uses the stub's known credentials; a refused login would throw here at AccessToken.
            var token = RequestUtils.Login("user@example.com", "secret").AccessToken;

            var api = RequestUtils.GetRequestFromToken<JsonApiModel>(token, "config");
            Assert.Equal("user@example.com", api.User);
            Assert.Equal("stand-in CA certificate", api.Config.Ca);
            Assert.False(api.Config.IsValid);
            var servers = RequestUtils.GetRequestFromToken<List<JsonAdress>>(token, "servers");
            Assert.Equal("de-1.vpn-service.example", servers[0].Fqdn);
            // The sample keeps its placeholders, such as {ip} and {port}, which are filled when
            // the tunnel config is written.
            Assert.Contains("remote {ip} {port}", RequestUtils.GetRequestFromToken<JsonSampleConfig>(token, "sample").Sample);
            // The form CommonData.GetUserInfo uses asks for the user info, which holds no paid feature.
            var userInfo = RequestUtils.GetRequestFromToken<Dictionary<string, string>>(token);
            Assert.Equal("user@example.com", userInfo["Email"]);
            Assert.False(userInfo.ContainsKey("feature.vpn"));
        }

        [Fact]
        public void WrongPasswordAndMissingTokenAreRefused()
        {
            // Both refusals come back from Execute as null rather than as exceptions.
            Assert.Null(RequestUtils.Login("user@example.com", "wrong"));
            Assert.Null(RequestUtils.GetRequestFromToken<JsonApiModel>(null, "config"));
        }

        [Fact]
        public void UpdateManifestNamesTheVersionAndFile()
        {
            var update = RequestUtils.GetRequest<JsonUpdate>(StringResource.Update);
            // The manifest carries the app's own version, so at start no update counts as newer.
            Assert.Equal(new CommonData(null).Version, update.Version);
            Assert.Equal("MileRex.zip", update.FileName);
        }

        [Fact]
        public void FailedIpLookupLeavesIpNull()
        {
            // A path the stub does not serve gives an unsuccessful response, and so a null Ip.
            Assert.Null(RequestUtils.GetIpWithoutAPI(StringResource.Api + "no-such-page").Ip);
        }

        [Fact]
        public void LoginPageReportsEmptyFieldsAndWrongCredentials()
        {
            // A CommonData without a start-page service is enough, since nothing navigates here.
            var commonData = new CommonData(null);
            var homeOpened = false;
            // The factory only records whether Home would be opened; it must stay false after both
            // failures.
            var login = new LoginViewModel(commonData, new NavigationService<LayoutViewModel>(new NavigationModel(), () => { homeOpened = true; return null; }));

            // Password may hold a saved value, so the empty Email alone triggers the empty-fields
            // message.
            login.Email = "";
            login.LoginCommand.Execute(null);
            Assert.Equal("emptyFieldsContent", login.Message);

            login.Email = "user@example.com";
            login.Password = "wrong";
            login.LoginCommand.Execute(null);
            Assert.Equal("wrongLoginContent", login.Message);
            Assert.False(commonData.IsLogin());
            Assert.False(homeOpened);
        }
    }
}
