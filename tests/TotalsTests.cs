using System;
using System.Collections.Generic;
using System.IO;
using CursorStudioComplete;
using Xunit;

/// <summary>
/// Distance and clicks: the overlay counts them, StudioForm banks them (BankFeet, through the feet
/// timer or the page's getFeet), saves them to feet.txt and clicks.txt, and shows a pop-up for each
/// milestone crossed.
/// </summary>
[Collection("ui")]
public class TotalsTests
{
    static string Data { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CursorStudio"); } }
    static string FeetFile { get { return Path.Combine(Data, "feet.txt"); } }
    static string ClicksFile { get { return Path.Combine(Data, "clicks.txt"); } }

    static void StartFromZero()
    {
        Directory.CreateDirectory(Data);
        File.Delete(FeetFile);
        File.Delete(ClicksFile);
    }

    static string Read(string path) { try { return File.ReadAllText(path); } catch (IOException) { return null; } }

    /// <summary>
    /// Adds feet and clicks to the overlay's counters and has the page ask for the totals, as it does
    /// on load; returns once the files hold the new totals.
    /// </summary>
    static void Earn(StudioHarness h, double feet, long clicks, string feetTotal, string clicksTotal)
    {
        h.Overlay.TravelIn += feet * 12;
        h.Overlay.ClickCount += clicks;
        h.Eval("chrome.webview.postMessage({ type: 'getFeet' })");
        h.Until(() => Read(FeetFile) == feetTotal && Read(ClicksFile) == clicksTotal, 10000, "totals saved");
    }

    /// <summary>The pop-ups queued so far (the one showing and those waiting), each once.</summary>
    static void Collect(StudioHarness h, List<AchievementToast.Item> seen)
    {
        var toast = h.Get<AchievementToast>("toast");
        var now = new List<AchievementToast.Item>(toast.Pending);
        if (toast.Current != null) now.Insert(0, toast.Current);
        foreach (var it in now) if (!seen.Contains(it)) seen.Add(it);
    }

    static string Names(List<AchievementToast.Item> items)
    {
        var s = new List<string>();
        foreach (var it in items) s.Add((it.Click ? "click " : "trail ") + it.Index + (it.Preview ? " preview" : ""));
        return string.Join(", ", s);
    }

    [Fact]
    public void CrossingMilestonesQueuesOnePopUpPerStepAndSavesTheTotals()
    {
        StartFromZero();
        using (var h = new StudioHarness())
        {
            var seen = new List<AchievementToast.Item>();
            Earn(h, 101, 99, "101", "99");
            Collect(h, seen);
            Assert.Equal("trail 0", Names(seen));
            Assert.True(h.Get<AchievementToast>("toast").Visible);

            // Nothing new crossed: no pop-up.
            Earn(h, 10, 0, "111", "99");
            Collect(h, seen);
            Assert.Single(seen);

            // One jump across 250 and 500 feet, and across 100 and 250 clicks: one pop-up a step.
            Earn(h, 489, 161, "600", "260");
            Collect(h, seen);
            Assert.Equal("trail 0, click 0, trail 1, click 1, trail 2", Names(seen));

            // The page shows the new totals.
            h.Until(() => h.Eval("document.getElementById('feetText').textContent") == "\"600\"" &&
                          h.Eval("document.getElementById('clicksText').textContent") == "\"260\"", 10000, "totals on the page");
        }
    }

    [Fact]
    public void APreviewShowsEvenWithPopUpsOff()
    {
        StartFromZero();
        using (var h = new StudioHarness())
        {
            try
            {
                h.Eval("studio.set('popups', false)");
                h.Until(() => !h.Get<bool>("popupsOn"), 10000, "pop-ups off");
                var seen = new List<AchievementToast.Item>();
                Earn(h, 120, 0, "120", "0");
                Collect(h, seen);
                Assert.Empty(seen);

                // Click Legend is not earned, so its Show button asks for a preview.
                h.Eval("document.getElementById('ach-click-9').click()");
                h.Until(() => { Collect(h, seen); return seen.Count > 0; }, 10000, "the preview");
                Assert.Equal("click 9 preview", Names(seen));
                Assert.True(h.Get<AchievementToast>("toast").Visible);
            }
            finally
            {
                // The page keeps its settings; the next tests expect pop-ups on.
                h.Eval("studio.set('popups', true)");
                h.Until(() => h.Get<bool>("popupsOn"), 10000, "pop-ups on");
            }
        }
    }

    [Fact]
    public void TotalsSurviveARestart()
    {
        StartFromZero();
        using (var h = new StudioHarness())
            Earn(h, 42.5, 7, "42.5", "7");
        using (var h = new StudioHarness())
        {
            Assert.Equal(42.5, h.Get<double>("feetEarned"));
            Assert.Equal(7L, h.Get<long>("clicksEarned"));
            h.Until(() => h.Eval("document.getElementById('feetText').textContent") == "\"42.5\"", 10000, "distance on the page");
        }
    }
}
