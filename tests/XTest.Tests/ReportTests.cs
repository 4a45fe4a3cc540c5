/*
 * Checks that Report writes an XML file under an XTestReport root in which tags nest as they were
 * opened, and that a fax capability containing '>' comes out of GetDetailsTag with its literal
 * text.
 */
using System;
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
            // This assertion sits outside the try, so the finally block only deletes a file that
            // was actually created.
            Assert.True(report.CreateXmlFile());
            try
            {
                Assert.True(report.OpenXmlDocument());
                report.OpenXmlTag("Calls");
                report.OpenXmlTag("Call");
                // The test expects each CloseXmlTag to close the most recently opened tag, so Call
                // ends up inside Calls.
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

        [Fact]
        public void FaxCapabilityIsEscapedOnce()
        {
            byte[] dis = new byte[16];
            dis[15] = 0x2; // bit 122, "K>4"
            ReportItem item = new ReportItem(DateTime.Now, "1", "2", true, 1);
            item.MediaSoftFax();
            item.FaxRemoteCapabilities = FaxCapabilities.Decode(dis);

            XmlDocument document = new XmlDocument();
            // If the value were escaped twice, the parsed attribute would read "K&gt;4" and this
            // XPath would find nothing.
            document.LoadXml(item.GetDetailsTag(""));
            Assert.NotNull(document.SelectSingleNode("//Capability[@Value='K>4']"));
        }
    }
}
