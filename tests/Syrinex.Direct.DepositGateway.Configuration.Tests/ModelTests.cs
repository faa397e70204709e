/*
 * Checks two configuration models that need no database. It tests whether the XSLT validator
 * accepts a valid stylesheet and rejects a broken one, and it tests the enterprise monitor
 * settings read from the test assembly's app config.
 */
using Syrinex.Direct.DepositGateway.Configuration.ConfigSections;
using Xunit;

namespace Syrinex.Direct.DepositGateway.Configuration.Tests
{
    public class ModelTests
    {
        [Fact]
        public void XsltValidatorAcceptsAStylesheetAndReportsABrokenOne()
        {
            const string good = "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"><xsl:template match=\"/\"><out/></xsl:template></xsl:stylesheet>";
            Assert.True(new XSLTValidator(good).Validate());
            // Renaming xsl:template to an element that the XSLT namespace does not define gives a
            // stylesheet that must fail validation with at least one error.
            var broken = new XSLTValidator(good.Replace("xsl:template match", "xsl:nosuch match"));
            Assert.False(broken.Validate());
            Assert.NotEmpty(broken.GetErrors());
            // A fresh valid validator still passes afterwards, and the broken one keeps its
            // errors, so each instance holds its own errors.
            Assert.True(new XSLTValidator(good).Validate());
            Assert.NotEmpty(broken.GetErrors());
        }

        [Fact]
        public void EnterpriseMonitorSettingsComeFromTheAppConfig()
        {
            var settings = EnterpriseMonitorConfiguration.FromAppConfig();
            Assert.Equal("http://127.0.0.1:8731/monitor", settings.MonitorServiceUrl);
            Assert.Equal(12, settings.ApplicationId);
            Assert.Equal(0, settings.EventId);
        }
    }
}
