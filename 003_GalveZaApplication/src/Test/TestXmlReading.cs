/*
 * Reads an XML document from a web address node by node, ignoring its DTD, and writes each node's
 * name to the debug output.
 */
namespace GalveZa.Application.Test
{
	/// <summary>
	/// Summary description for TestXmlReading.
	/// </summary>
	public class TestXmlReading
	{
		public static void Main()
		{
			System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader( "http://localhost/ZenneNexPPlayer/SampleScenario.xml" );
			reader.DtdProcessing = System.Xml.DtdProcessing.Ignore;

			while(!reader.EOF)
			{
				reader.Read();
				// MoveToContent skips whitespace, comments and processing instructions, so mainly
				// element and text nodes are printed.
				reader.MoveToContent();
                System.Diagnostics.Debug.WriteLine( reader.Name == "" ? "Blankety?" : reader.Name );
			}

		}
	}
}
