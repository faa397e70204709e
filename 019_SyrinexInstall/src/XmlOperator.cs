/*
 * Static helpers for reading and rewriting XML files. RetrieveXmlNodeValue loads a file and
 * returns the text or outer markup of the first node an XPath selects. TransformFile applies an
 * XSLT to one file and writes a second, then reformats that output in place through
 * FormatXmlDocument. FormatXmlDocument reloads a file without whitespace and writes it back
 * indented. Each XmlDocument load sets XmlResolver to null, so external resources are not
 * resolved.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.IO;

namespace Syrinex.Install
{
    public static class XmlOperator
    {
        #region Public Methods

        public static string RetrieveXmlNodeValue(string pathToXml, string xPathExpression, bool getOuterXml=false)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(pathToXml);

            // SelectSingleNode returns null when nothing matches, so a missing node throws
            // NullReferenceException below rather than returning an empty string.
            XmlNode node = xmlDoc.SelectSingleNode(xPathExpression);
            
            if (getOuterXml)
                return node.OuterXml;
            else
                return node.InnerText;
        }

        public static void TransformFile(string existingConfigFile, string newConfigFile, string xslTransform)
        {
            XslCompiledTransform xslt = new XslCompiledTransform();
            xslt.Load(xslTransform);

            using (XmlTextReader xmlTextReader = new XmlTextReader(existingConfigFile))
            {
                xmlTextReader.XmlResolver = null;
                using (XmlWriter xmlWriter = XmlWriter.Create(newConfigFile, xslt.OutputSettings))
                {
                    xslt.Transform(xmlTextReader, xmlWriter);
                }
                // Runs after the writer's using block has closed newConfigFile, since
                // FormatXmlDocument reads and overwrites that same file.
                XmlOperator.FormatXmlDocument(newConfigFile, newConfigFile);
            }
        }

        public static void FormatXmlDocument(string pathToExistingXmlFile, string pathToNewXmlFile)
        {
            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.CheckCharacters = true;
            writerSettings.ConformanceLevel = ConformanceLevel.Auto;
            writerSettings.Indent = true;
            writerSettings.NewLineChars = Environment.NewLine;
            writerSettings.OmitXmlDeclaration = false;
            writerSettings.CloseOutput = true;

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.PreserveWhitespace = false;
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(pathToExistingXmlFile);

            using (XmlWriter wr = XmlWriter.Create(pathToNewXmlFile, writerSettings))
            {
                xmlDoc.Save(wr);
            }
        }

        #endregion
    }
}
