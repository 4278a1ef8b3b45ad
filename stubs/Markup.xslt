<?xml version="1.0" encoding="utf-8"?>
<!-- Stand-in for the phone SDK's XAML markup compiler: writes the partial class of a XAML file's
     x:Class, with a field for each x:Name and InitializeComponent. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
  <xsl:output method="text"/>
  <!-- The resource's URI, "/Assembly;component/Path.xaml". -->
  <xsl:param name="component"/>
  <xsl:variable name="nl" select="'&#10;'"/>

  <xsl:template match="/*">
    <xsl:value-of select="concat('namespace ', substring-before(@x:Class, '.'), $nl, '{', $nl)"/>
    <xsl:value-of select="concat('    partial class ', substring-after(@x:Class, '.'), $nl, '    {', $nl)"/>
    <xsl:for-each select="//*[@x:Name]">
      <xsl:value-of select="concat('        internal System.Windows.Controls.', local-name(), ' ', @x:Name, ';', $nl)"/>
    </xsl:for-each>
    <xsl:value-of select="concat($nl, '        public void InitializeComponent()', $nl, '        {', $nl)"/>
    <xsl:value-of select="concat('            System.Windows.Application.LoadComponent(this, new System.Uri(&quot;', $component, '&quot;, System.UriKind.Relative));', $nl)"/>
    <xsl:for-each select="//*[@x:Name]">
      <xsl:value-of select="concat('            ', @x:Name, ' = (System.Windows.Controls.', local-name(), ')FindName(&quot;', @x:Name, '&quot;);', $nl)"/>
    </xsl:for-each>
    <xsl:value-of select="concat('        }', $nl, '    }', $nl, '}', $nl)"/>
  </xsl:template>
</xsl:stylesheet>
