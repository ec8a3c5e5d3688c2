using Xunit;

[Collection("ui")]
public class PageSmokeTests
{
    [Fact]
    public void EffectSwitchOnThePageStartsTheOverlay()
    {
        using (var h = new StudioHarness())
        {
            h.Eval("document.getElementById('effect').click()");
            h.Until(() => h.Get<bool>("active"), 10000, "effect on");
            Assert.True(h.Overlay.Visible);
            h.Eval("document.getElementById('effect').click()");
            h.Until(() => !h.Get<bool>("active"), 10000, "effect off");
        }
    }
}
