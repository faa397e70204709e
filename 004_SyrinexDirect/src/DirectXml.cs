namespace Syrinex.Direct
{
    /// <summary>
    /// XML namespace URIs that hand-written XML uses; the same values as DirectNamespace, so what
    /// one class writes another reads.
    /// </summary>
    public static class DirectXml
    {
        public const string DirectNamespaceUri = DirectNamespace.Direct;
        public const string EvvaDexNamespaceUri = DirectNamespace.EvvaDex;
    }

    /// <summary>
    /// Schema namespaces of the serializable types, after DirectNamespace.
    /// </summary>
    public static class DirectConstants
    {
        public const string SchemaNamespace = DirectNamespace.Direct;
        public const string SecuritySchemaNamespace = DirectNamespace.Direct + "/security";
    }

    /// <summary>
    /// XML namespaces of the core types, after DirectNamespace.
    /// </summary>
    public static class Namespaces
    {
        public const string Direct = DirectNamespace.Direct;
    }
}
