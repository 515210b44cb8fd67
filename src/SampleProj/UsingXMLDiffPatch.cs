/*
 * Compares Original.xml with Changed.xml from the working directory and writes the resulting
 * diffgram to Output.xml. It then renders the original plus the diffgram as HTML and returns that
 * HTML as a string.
 */
using System.IO;
using System.Text;
using System.Xml;

namespace SampleProj
{
    class UsingXMLDiffPatch
    {
        public string CompareXMLs()
        {
            XmlWriter tw = XmlWriter.Create("Output.xml");
            var html = new StringBuilder();
            //Create a diffing engine instance
            var differ = new Microsoft.XmlDiffPatch.XmlDiff(Microsoft.XmlDiffPatch.XmlDiffOptions.IgnoreChildOrder |
                        Microsoft.XmlDiffPatch.XmlDiffOptions.IgnoreNamespaces |
                        Microsoft.XmlDiffPatch.XmlDiffOptions.IgnorePrefixes);
            // Child order, namespaces and prefixes are ignored, so reordered siblings alone do not
            // count as changes. Precise forces the exact algorithm instead of letting the library
            // choose one.
            differ.Algorithm = Microsoft.XmlDiffPatch.XmlDiffAlgorithm.Precise;

            var viewer = new Microsoft.XmlDiffPatch.XmlDiffView();
            //Find the differences 
            bool areIdentical = differ.Compare(@"Original.xml", @"Changed.xml", false, tw);
            // Closing the writer flushes the diffgram to disk; Output.xml must be complete before
            // it is reopened below.
            tw.Close();
            //Create an XMLDiffView to present the changes
            using (XmlReader rdr1 = XmlReader.Create("Original.xml"))
            using (XmlReader rdr2 = XmlReader.Create("Output.xml"))
            {
                viewer.Load(rdr1, rdr2);
            }

            StringWriter sw = new StringWriter(html);
            viewer.GetHtml(sw);
            return html.ToString();
        }
    }
}
