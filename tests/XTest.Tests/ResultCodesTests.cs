/*
 * Checks that cause 17 and fax result 8 map to their resource texts, and that unmapped cause 10
 * gives the unknown text plus its decimal and hex code.
 */
using XTest.Properties;
using Xunit;

namespace XTest.Tests
{
    public class ResultCodesTests
    {
        [Fact]
        public void CauseAndFaxResultBecomeTheirTexts()
        {
            Assert.Equal(Resources.Cause017, ResultCodes.GetCauseText(17));
            Assert.Equal(Resources.CauseUnknown + " (10/0x0a)", ResultCodes.GetCauseText(10));
            Assert.Equal(Resources.FaxStatusTrainingError, ResultCodes.GetFaxResultText(8));
        }
    }
}
