using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

// Job 19: the cross-promotion, with the promotion server stand-in as the game's HTTP proxy.
public class PromotionTests
{
    [Fact]
    public void ThePromotedGameIsOfferedWithItsImageUntilItsLinkIsOpened()
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "PromotionServer.dll"));
        start.ArgumentList.Add("0");
        using (Process server = Process.Start(start))
        {
            try
            {
                string address = server.StandardOutput.ReadLine().Replace("Listening on ", string.Empty);
                Dictionary<string, string> proxy = new Dictionary<string, string> { { "HTTP_PROXY", address } };
                string folder = GameRun.NewFolder("{\"" + PlayTests.LastLevelKey + "\":5}");
                string[] script = { "wait 8", "tap ButtonMenu", "wait 3", "tap ButtonSetting", "wait 1", "tap ButtonMore", "wait 1", "look", "tap BtnAdForPromotion", "wait 2", "look" };

                string first = GameRun.PlayIn(folder, proxy, script);
                List<string> looks = GameRun.Looks(first);
                Assert.Contains("panel PromotionUI: [BtnAdForPromotion: image 64x64] [BtnCloseAdForPromotion]", looks[0]);
                Assert.Contains("> tap BtnAdForPromotion\nAudioSource.PlayOneShot ClickButton\nApplication.OpenURL https://play.google.com/store/apps/details?id=com.example.othergame", first);
                Assert.DoesNotContain("PromotionUI", looks[1]);

                string next = GameRun.PlayIn(folder, proxy, script);
                Assert.Contains("LoadRemoteConfig--->System.IO.File.Exists", next);
                Assert.DoesNotContain("PromotionUI", next);
                Assert.Contains("Application.OpenURL https://play.google.com/store/apps/developer?id=Example+Studio", next);

                string unreachable = GameRun.Play("{\"" + PlayTests.LastLevelKey + "\":5}", script);
                Assert.DoesNotContain("PromotionUI", unreachable);
                Assert.Contains("Application.OpenURL https://play.google.com/store/apps/developer?id=Example+Studio", unreachable);
            }
            finally
            {
                server.Kill();
            }
        }
    }
}
