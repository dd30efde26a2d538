/*
 * Starts the promotion server as a child dotnet process and gives its printed address to the game
 * as HTTP_PROXY, then plays Script through menu, settings and More. The tests check whether the
 * promotion panel appears and where the store link leads. After the promoted link is opened, a
 * later run in the same folder reads its local remote config and offers no promotion. A run
 * without the proxy, or with a config whose image is missing, falls back to the developer page,
 * and the failed image leaves no png behind.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

// The cross-promotion, with the promotion server stand-in as the game's HTTP proxy.
public class PromotionTests
{
    /// <summary>
    /// Script has two looks: the first is taken with More opened, the second after tapping the
    /// promotion button.
    /// </summary>
    private static readonly string[] Script = { "wait 8", "tap ButtonMenu", "wait 3", "tap ButtonSetting", "wait 1", "tap ButtonMore", "wait 1", "look", "tap BtnAdForPromotion", "wait 2", "look" };

    // Runs the promotion server built into the folder, reached as the game's HTTP proxy.
    private static void Serve(string folder, Action<Dictionary<string, string>> play)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
        start.ArgumentList.Add(Path.Combine(folder, "PromotionServer.dll"));
        start.ArgumentList.Add("0");
        using (Process server = Process.Start(start))
        {
            try
            {
                // The read blocks until the server writes its first line. The Listening on prefix
                // is stripped, leaving the address used as the proxy.
                string address = server.StandardOutput.ReadLine().Replace("Listening on ", string.Empty);
                play(new Dictionary<string, string> { { "HTTP_PROXY", address } });
            }
            finally
            {
                // The kill sits in finally, so a failing assertion inside play still stops the
                // server.
                server.Kill();
            }
        }
    }

    [Fact]
    public void ThePromotedGameIsOfferedWithItsImageUntilItsLinkIsOpened()
    {
        Serve(AppContext.BaseDirectory, proxy =>
        {
            string folder = GameRun.NewFolder("{\"" + PlayTests.LastLevelKey + "\":5}");

            string first = GameRun.PlayIn(folder, proxy, Script);
            List<string> looks = GameRun.Looks(first);
            Assert.Contains("panel PromotionUI: [BtnAdForPromotion: image 64x64] [BtnCloseAdForPromotion]", looks[0]);
            Assert.Contains("> tap BtnAdForPromotion\nAudioSource.PlayOneShot ClickButton\nApplication.OpenURL https://play.google.com/store/apps/details?id=com.example.othergame", first);
            Assert.DoesNotContain("PromotionUI", looks[1]);

            // The second run uses the same folder, so it sees that the link was already opened.
            string next = GameRun.PlayIn(folder, proxy, Script);
            Assert.Contains("LoadRemoteConfig--->System.IO.File.Exists", next);
            Assert.DoesNotContain("PromotionUI", next);
            Assert.Contains("Application.OpenURL https://play.google.com/store/apps/developer?id=Example+Studio", next);
        });

        // Here the run gets no proxy, so there is no promotion to fetch.
        string unreachable = GameRun.Play("{\"" + PlayTests.LastLevelKey + "\":5}", Script);
        Assert.DoesNotContain("PromotionUI", unreachable);
        Assert.Contains("Application.OpenURL https://play.google.com/store/apps/developer?id=Example+Studio", unreachable);
    }

    [Fact]
    public void APictureThatFailsToDownloadOffersNothingAndIsNotKept()
    {
        string server = Directory.CreateTempSubdirectory("promotion").FullName;
        // The server is copied into its own temp folder, so the edited promotion.json does not
        // touch the shared copy in the build output.
        foreach (string file in new[] { "PromotionServer.dll", "PromotionServer.deps.json", "PromotionServer.runtimeconfig.json" })
        {
            File.Copy(Path.Combine(AppContext.BaseDirectory, file), Path.Combine(server, file));
        }
        string promotion = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "promotion.json"));
        File.WriteAllText(Path.Combine(server, "promotion.json"), promotion.Replace("promotion.png", "missing.png"));
        Serve(server, proxy =>
        {
            string folder = GameRun.NewFolder("{\"" + PlayTests.LastLevelKey + "\":5}");
            string output = GameRun.PlayIn(folder, proxy, Script);
            Assert.Contains("LoadRemoteImage--->download failed", output);
            Assert.DoesNotContain("PromotionUI", output);
            Assert.Contains("Application.OpenURL https://play.google.com/store/apps/developer?id=Example+Studio", output);
            // The failed download must leave no image file in the save folder.
            Assert.Empty(Directory.GetFiles(folder, "*.png"));
        });
    }
}
