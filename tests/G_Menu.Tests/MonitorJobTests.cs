using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace G_Menu.Tests
{
    /// <summary>The monitor jobs through /GMenuHub (J22, J23), on the DDC/CI stand-in's one monitor.</summary>
    [Collection("Host")]
    public class MonitorJobTests
    {
        private readonly HostFixture host;

        public MonitorJobTests(HostFixture host)
        {
            this.host = host;
        }

        [Fact]
        public async Task DetectionFindsTheMonitorAndALuminanceSetIsReadBackFromIt()
        {
            JObject found = await host.Call("/GMenuHub", "GMenuDetection", "GMenuDetection");
            string name = (string)Assert.Single(found["Tag"])["MonitorName"];
            Assert.Equal("LANRALIN 27G2 GamingOSD", name);

            await host.Call("/GMenuHub", "SetLuminance", "GameModeData", "37");

            // detecting again reloads the monitor's values over DDC/CI
            await host.Call("/GMenuHub", "GMenuDetection", "GMenuDetection");
            JObject read = await host.Call("/GMenuHub", "GetGameModeData", "GameModeData");
            Assert.Equal(37, (int)read["Tag"]["OP_10_Luminance"]["Value"]);
        }
    }
}
