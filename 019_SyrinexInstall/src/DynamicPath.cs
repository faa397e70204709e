/*
 * Holds a source file and a source node, both empty by default; FileBase.HasDynamicPath treats an
 * empty SourceFile as no dynamic path.
 */
namespace Syrinex.Install
{
    public class DynamicPath
    {
        private string _sourceFile = string.Empty;
        private string _sourceNode = string.Empty;

        public string SourceFile
        {
            get { return _sourceFile; }
            set { _sourceFile = value; }
        }

        public string SourceNode
        {
            get { return _sourceNode; }
            set { _sourceNode = value; }
        }
    }
}
