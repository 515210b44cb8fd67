// Stand-in for Microsoft's XML Diff and Patch library (Microsoft.XmlDiffPatch), which no package
// registry here serves. It holds only the members that SampleProj uses and hands the comparison
// to XMLUnit. The diffgram is this stand-in's own plain XML form, not Microsoft's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using Org.XmlUnit.Builder;
using Org.XmlUnit.Diff;

namespace Microsoft.XmlDiffPatch
{
    [Flags]
    public enum XmlDiffOptions
    {
        IgnoreChildOrder = 1,
        IgnoreNamespaces = 2,
        IgnorePrefixes = 4
    }

    public enum XmlDiffAlgorithm
    {
        Precise
    }

    public class XmlDiff
    {
        private XmlDiffOptions _options;

        public XmlDiff(XmlDiffOptions options)
        {
            _options = options;
        }

        /// <summary>
        /// XMLUnit walks the whole tree whatever the algorithm, so it does not change the result.
        /// </summary>
        public XmlDiffAlgorithm Algorithm { get; set; }

        /// <summary>
        /// Writes one change element for each difference, and returns true when there is none.
        /// Both files are read as whole documents, so bFragments is not used.
        /// </summary>
        public bool Compare(string sourceFile, string changedFile, bool bFragments, XmlWriter diffgramWriter)
        {
            bool ignoreNamespaces = _options.HasFlag(XmlDiffOptions.IgnoreNamespaces);
            ElementSelector byName = (source, changed) => source.LocalName == changed.LocalName &&
                (ignoreNamespaces || source.NamespaceURI == changed.NamespaceURI);
            ElementSelector byNameAndText = (source, changed) => byName(source, changed) && source.InnerText == changed.InnerText;

            var ignored = new List<ComparisonType>();
            if (_options.HasFlag(XmlDiffOptions.IgnoreChildOrder))
            {
                ignored.Add(ComparisonType.CHILD_NODELIST_SEQUENCE);
            }
            if (ignoreNamespaces)
            {
                ignored.Add(ComparisonType.NAMESPACE_URI);
            }
            if (_options.HasFlag(XmlDiffOptions.IgnorePrefixes))
            {
                ignored.Add(ComparisonType.NAMESPACE_PREFIX);
            }

            var differences = DiffBuilder.Compare(Input.FromString(File.ReadAllText(sourceFile))).WithTest(Input.FromString(File.ReadAllText(changedFile)))
                .WithNodeMatcher(new DefaultNodeMatcher(byNameAndText, byName))
                .WithDifferenceEvaluator(DifferenceEvaluators.DowngradeDifferencesToEqual(ignored.ToArray()))
                .Build().Differences.ToList();

            diffgramWriter.WriteStartElement("xmldiff");
            foreach (Difference difference in differences)
            {
                Comparison comparison = difference.Comparison;
                diffgramWriter.WriteStartElement("change");
                diffgramWriter.WriteAttributeString("type", comparison.Type.ToString());
                diffgramWriter.WriteAttributeString("where", comparison.ControlDetails.XPath ?? comparison.TestDetails.XPath);
                diffgramWriter.WriteAttributeString("source", Convert.ToString(comparison.ControlDetails.Value));
                diffgramWriter.WriteAttributeString("changed", Convert.ToString(comparison.TestDetails.Value));
                diffgramWriter.WriteEndElement();
            }
            diffgramWriter.WriteEndElement();
            diffgramWriter.Flush();
            return differences.Count == 0;
        }
    }

    public class XmlDiffView
    {
        private XmlDocument _source = new XmlDocument();
        private XmlDocument _diffgram = new XmlDocument();

        public void Load(XmlReader source, XmlReader diffgram)
        {
            _source.Load(source);
            _diffgram.Load(diffgram);
        }

        /// <summary>
        /// A table with one row for each change of the diffgram, then the source document.
        /// </summary>
        public void GetHtml(TextWriter htmlOutput)
        {
            htmlOutput.Write("<html><body><table><tr><th>Where</th><th>Old value</th><th>New value</th></tr>");
            foreach (XmlElement change in _diffgram.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                htmlOutput.Write("<tr><td>{0}</td><td>{1}</td><td>{2}</td></tr>", WebUtility.HtmlEncode(change.GetAttribute("where")),
                    WebUtility.HtmlEncode(change.GetAttribute("source")), WebUtility.HtmlEncode(change.GetAttribute("changed")));
            }
            htmlOutput.Write("</table><pre>{0}</pre></body></html>", WebUtility.HtmlEncode(_source.OuterXml));
        }
    }
}
