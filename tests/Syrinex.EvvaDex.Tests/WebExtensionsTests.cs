using System;
using Syrinex.EvvaDex.Web;
using Xunit;

namespace Syrinex.EvvaDex.Tests
{
    public class WebExtensionsTests
    {
        [Fact]
        public void EscapesAndRestoresOnlySafeTags()
        {
            // Outside a web host Mono's System.Web swaps the AppDomain's configuration system on
            // first use, which hides the test config's appSettings; so this runs in its own domain.
            AppDomain domain = AppDomain.CreateDomain("web", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(Check);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void Check()
        {
            string input = "<b>Hi</b> <script>x</script> \"q\"";
            Assert.Equal("&lt;b&gt;Hi&lt;/b&gt; &lt;script&gt;x&lt;/script&gt; &quot;q&quot;", input.EscapeHtml());
            Assert.Equal(input, input.EscapeHtml().UnescapeHtml());
            string js = input.EscapeJavaScript();
            Assert.DoesNotContain("<", js);
            Assert.Equal("<b>Hi</b> \\u003cscript\\u003ex\\u003c/script\\u003e \\\"q\\\"", js.UnescapeAntiXSSSafeTags(false));
            Assert.Equal("\"a\"", "a".EscapeJavaScript(true));
        }
    }
}
