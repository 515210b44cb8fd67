/*
 * Builds a fixed DataTable with two rows and two columns, serializes it to XML and runs it through
 * an XSLT stylesheet embedded in the assembly as SampleProj.Default.xslt. The transformed document
 * is returned as a string.
 */
using System.IO;
using System.Data;
using System.Windows;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace SampleProj
{
    class DataTableToHTMLUsingXSLT
    {
        public string Table()
        {
            DataTable dt = new DataTable("LogTable");
            dt.Columns.Add("Column1");
            dt.Columns.Add("Column2");

            dt.Rows.Add();
            dt.Rows.Add();

            dt.Rows[0][0] = "Col1";
            dt.Rows[0][1] = "Col2";

            dt.Rows[1][0] = "Col3";
            dt.Rows[1][1] = "Col4";

            var outputDocument = new XDocument();
            using(var strWriter = new StringWriter())
            {
                // XDocument.Parse turns the serialized rows into an in-memory source that the
                // transform can read through CreateReader.
                dt.WriteXml(strWriter);
                var xmlDoc = XDocument.Parse(strWriter.ToString());

                // The writer into outputDocument is disposed at the end of this block, which
                // completes the transform result before ToString reads it. A missing resource
                // makes GetManifestResourceStream return null, and XmlReader.Create then throws.
                using (var writer = outputDocument.CreateWriter())
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SampleProj.Default.xslt"))
                using (var xmlReader = XmlReader.Create(stream))
                {
                    var xsl = new System.Xml.Xsl.XslCompiledTransform();
                    xsl.Load(xmlReader);
                    xsl.Transform(xmlDoc.CreateReader(), writer);
                }

            }

            

            return outputDocument.Document.ToString();
        }

    }

}
