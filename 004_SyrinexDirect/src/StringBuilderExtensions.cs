/*
 * Appends each given string in order and returns the same builder so calls can chain.
 */
using System.Linq;
using System.Text;

namespace Syrinex.Direct
{
    public static class StringBuilderExtensions
    {
        public static StringBuilder AppendAll(this StringBuilder sb, params string[] strings)
        {
            foreach (var s in strings)
                sb.Append(s);
            return sb;
        }
    }
}
