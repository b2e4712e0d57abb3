using System.IO;
using System.Linq;
using Galrarel;
using StandIn;
using UnityEngine;
using Xunit;

// J3 through the Patcher alone, while the patch scene is not in the build (ServiceTests.Jobs.cs runs it through the scene).
public partial class ServiceTests
{
    [Fact]
    public void J3_PatchDownloadsTheStaticBundlesAndWritesTheList()
    {
        string data = Play.Fresh();
        var server = Play.Server();
        try
        {
            PointAt(server, data);
            var patcher = Patch();
            string[] bundles = StaticBundles();
            Assert.Equal(bundles.Length, patcher.total);
            AssertSaved(bundles);
        }
        finally
        {
            server.Stop();
        }
    }
}
