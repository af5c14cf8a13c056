<?xml version="1.0" encoding="utf-8"?>
<!-- The user summary (ReportKeeper's UserSummaryLog XML) as the HTML page that is e-mailed at the end of a scenario. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" />
  <xsl:template match="/UserSummaryLog">
    <html>
      <head><title>User Summary: <xsl:value-of select="ScenarioDetails/Name" /></title></head>
      <body>
        <h1><xsl:value-of select="ScenarioDetails/Name" /></h1>
        <p>User: <xsl:value-of select="UserDetails/Username" /></p>
        <p>Status: <xsl:value-of select="ScenarioDetails/ScenarioStatus" /></p>
        <p>Money used: <xsl:value-of select="ScenarioDetails/ScenarioMoneyUsed" /></p>
        <p>Scenario time used: <xsl:value-of select="ScenarioDetails/ScenarioTimeUsedPretty" /></p>
        <p>Real time used: <xsl:value-of select="ScenarioDetails/RealTimeUsedPretty" /></p>
        <h2>Journey</h2>
        <table>
          <xsl:for-each select="CompletedJourney/Step">
            <tr><td><xsl:value-of select="ScenarioTime" /></td><td><xsl:value-of select="ObjectType" /></td><td><xsl:value-of select="ObjectName" /></td><td><xsl:value-of select="Cost" /></td><td><xsl:value-of select="Minutes" /></td></tr>
          </xsl:for-each>
        </table>
        <h2>Debriefing</h2>
        <xsl:value-of select="Debriefing" disable-output-escaping="yes" />
        <xsl:value-of select="TailoredFeedback" disable-output-escaping="yes" />
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
