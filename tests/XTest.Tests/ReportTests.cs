using System.IO;
using System.Xml;
using Xunit;

namespace XTest.Tests
{
    public class ReportTests
    {
        [Fact]
        public void WritesDocumentWhoseTagsCloseInOrder()
        {
            Report report = new Report();
            Assert.True(report.CreateXmlFile());
            try
            {
                Assert.True(report.OpenXmlDocument());
                report.OpenXmlTag("Calls");
                report.OpenXmlTag("Call");
                report.CloseXmlTag();
                report.CloseXmlTag();
                report.CloseXmlDocument();

                XmlDocument document = new XmlDocument();
                document.Load(report.XmlFilename);
                Assert.Equal("XTestReport", document.DocumentElement.Name);
                Assert.NotNull(document.SelectSingleNode("/XTestReport/Calls/Call"));
            }
            finally
            {
                File.Delete(report.XmlFilename);
            }
        }
    }
}
