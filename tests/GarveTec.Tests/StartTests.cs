/*
 * Checks start-up through the lab catalogue in Chm_Chu_Labs. Spawning BeforeStart fills the
 * catalogue and loads only labs flagged as demo. Running Player.dll with a lab id opens that lab
 * instead of the start scene. Lookups by id give -1 or an empty name for an unknown id.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void BootFillsCatalogueAndOpensOnlyDemoLabs()
    {
        using (var host = new TestHost())
        {
            BeforeStart boot = TestHost.Spawn<BeforeStart>();
            // Spawning BeforeStart fills the catalogue, which holds 105 labs.
            Assert.Equal(105, Chm_Chu_Labs.labCount);

            string demo = Chm_Chu_Labs.strUnityNO[3];
            string notDemo = Chm_Chu_Labs.strUnityNO[1];
            Assert.True(Chm_Chu_Labs.isDemo[3]);
            Assert.False(Chm_Chu_Labs.isDemo[1]);

            // The non-demo request comes first; the log shows it loads nothing.
            boot.LoadLabScence(notDemo);
            boot.LoadLabScence(demo);
            host.Frames(1);

            // The demo lab opens, then Start's own load of the start scene follows it.
            Assert.Equal(new[] { "Loaded scene " + demo, "Loaded scene Lab_Start" },
                host.Log.Where(l => l.StartsWith("Loaded scene")).ToArray());
            Assert.Equal("Lab_Start", SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void StartWithADemoLabIdOnTheCommandLineOpensThatLab()
    {
        // No BeforeStart is spawned here, so the catalogue is filled directly to get the id.
        Chm_Chu_Labs.init();
        string demo = Chm_Chu_Labs.strUnityNO[3];
        // The README's start: the Player runs BeforeStart with the lab id on its command line.
        var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
        {
            RedirectStandardOutput = true,
            ArgumentList = { Path.Combine(AppContext.BaseDirectory, "Player.dll"), "BeforeStart", "3", demo },
        };
        // The same dotnet host runs the child when DOTNET_HOST_PATH is set; otherwise "dotnet" is
        // taken from PATH.
        using (Process player = Process.Start(start))
        {
            // Output is read to the end before waiting, so a full pipe cannot stall the child.
            string output = player.StandardOutput.ReadToEnd();
            player.WaitForExit();
            Assert.Contains("Loaded scene " + demo, output);
            // A lab given on the command line replaces the usual load of Lab_Start.
            Assert.DoesNotContain("Loaded scene Lab_Start", output);
            Assert.Contains("active scene '" + demo + "'", output);
        }
    }

    [Fact]
    public void CatalogueLookupsFindKnownIdsAndRejectUnknownOnes()
    {
        using (var host = new TestHost())
        {
            Chm_Chu_Labs.init();
            string id = Chm_Chu_Labs.strUnityNO[4];
            Assert.Equal(4, Chm_Chu_Labs.SceneNameToIndex(id));
            // The name returned is the catalogue name without its first three characters.
            Assert.Equal(Chm_Chu_Labs.strLabName[4].Substring(3), Chm_Chu_Labs.GetLabNameFromUnityNO(id));

            Assert.Equal(-1, Chm_Chu_Labs.SceneNameToIndex("no-such-lab"));
            Assert.Equal(string.Empty, Chm_Chu_Labs.GetLabNameFromUnityNO("no-such-lab"));
            // An unknown id is logged, ending with that id.
            Assert.Contains(host.Log, l => l.EndsWith("no-such-lab"));
        }
    }
}
