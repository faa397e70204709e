namespace Syrinex.Direct
{
    using System.Xml;

    /// <summary>
    /// Binds the fixed prefixes to the schema namespaces, so XPath queries can use direct:,
    /// directutil: and evvaDex: against these documents.
    /// </summary>
    public class DirectXmlNamespaceManager : XmlNamespaceManager
    {
        public const string DirectPrefix = "direct";
        public const string DirectUtilPrefix = "directutil";
        public const string EvvaDexPrefix = "evvaDex";

        public DirectXmlNamespaceManager(XmlNameTable nt)
            : base(nt)
        {
            AddNamespace(DirectPrefix, DirectNamespace.Direct);
            AddNamespace(DirectUtilPrefix, DirectNamespace.DirectUtil);
            AddNamespace(EvvaDexPrefix, "http://schemas.solnero.com/evvadex");
        }
    }
}
