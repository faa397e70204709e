/*
 * LINQ helpers that filter out null references and intersect two sequences by equality.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace Syrinex.Direct.Branch.ClientService
{
    public static class ClientUploadExtensions
    {
        public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T> e)
            where T:class
        {
            return e.Where(t => t != null);
        }

        public static IEnumerable<T> Join<T>(this IEnumerable<T> outter, IEnumerable<T> inner)
        {
            // Yields each outer element once per equal inner element, so outer [a, a] with inner
            // [a, a] yields a four times.
            return outter.Join(inner, t => t, t => t, (i, o) => i);
        }
    }
}
