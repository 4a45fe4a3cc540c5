<?xml version="1.0" encoding="ISO-8859-1"?>
<!-- Shows the XTest call report (XTestReport) in a browser: the creation data, the product files,
     one row a call in the summary, and each call's details. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template match="/XTestReport">
    <html>
      <body>
        <h1>XTest report</h1>
        <p>
          <xsl:value-of select="Created/@Date"/>&#160;<xsl:value-of select="Created/@Time"/>,
          <xsl:value-of select="Created/@System"/>, <xsl:value-of select="Created/@User"/>,
          version <xsl:value-of select="Product/@Version"/>
        </p>
        <h2>Files</h2>
        <table border="1">
          <xsl:for-each select="ProductFiles/File">
            <tr><td><xsl:value-of select="@Name"/></td><td><xsl:value-of select="@Version"/></td><td><xsl:value-of select="@Path"/></td><td><xsl:value-of select="@Status"/></td></tr>
          </xsl:for-each>
        </table>
        <h2>Calls</h2>
        <table border="1">
          <tr><th>Result</th><th>Date</th><th>Start</th><th>End</th><th>Duration</th><th>Direction</th><th>Media</th><th>Called</th><th>Calling</th><th>Fax speed</th><th>Fax pages</th></tr>
          <xsl:for-each select="Summary/Call">
            <tr><td><xsl:value-of select="@Result"/></td><td><xsl:value-of select="@Date"/></td><td><xsl:value-of select="@StartTime"/></td><td><xsl:value-of select="@EndTime"/></td><td><xsl:value-of select="@Duration"/></td><td><xsl:value-of select="@Direction"/></td><td><xsl:value-of select="@Media"/></td><td><xsl:value-of select="@Called"/></td><td><xsl:value-of select="@Calling"/></td><td><xsl:value-of select="@FaxSpeed"/></td><td><xsl:value-of select="@FaxPages"/></td></tr>
          </xsl:for-each>
        </table>
        <xsl:for-each select="Details/Call">
          <h3><xsl:value-of select="@Direction"/>&#160;<xsl:value-of select="@Media"/>: <xsl:value-of select="@Calling"/> to <xsl:value-of select="@Called"/></h3>
          <table border="1">
            <xsl:for-each select="Info">
              <tr><td><xsl:value-of select="@Name"/></td><td><xsl:value-of select="@Value"/></td></tr>
            </xsl:for-each>
            <xsl:for-each select="*[not(self::Info)]">
              <tr><td><xsl:value-of select="name()"/></td><td><xsl:for-each select=".//@*"><xsl:value-of select="."/><br/></xsl:for-each></td></tr>
            </xsl:for-each>
          </table>
        </xsl:for-each>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
