using Xunit;

namespace Studio.ChartControls.Tests
{
    /// <summary>
    /// The browser wrapper's own answers, which hold without a page (Mono's browser has no
    /// engine here). Needs a display, such as xvfb-run gives.
    /// </summary>
    public class WebBrowserTests
    {
        [Fact]
        public void UrlAndInvokeScriptAreEmptyBeforeAnyPageIsOpened()
        {
            using (WebBrowser objBrowser = new WebBrowser())
            {
                Assert.Equal("", objBrowser.Url);
                Assert.Equal("", objBrowser.InvokeScript("f", ""));
            }
        }
    }
}
