using Syrinex.Direct.Imaging;

namespace Syrinex.Direct.Branch
{
    public partial class CaptureEngineAdapter
    {
        /// <summary>
        /// Images of a scanned item loaded from the server are read through the adapter (and cached
        /// under the date folder); a virtual item keeps its provider, which draws it from its template.
        /// </summary>
        private static IImageProvider GetProviderForServerItem(CaptureItemBase item, CaptureRun run, CaptureEngineAdapter adapter)
        {
            if (item is VirtualItem && item.ImageProvider != null)
                return item.ImageProvider;
            return new CaptureEngineImageProvider(adapter);
        }

        /// <summary>A counting semaphore whose whole count is free at the start.</summary>
        private class Semaphore
        {
            private readonly System.Threading.Semaphore _inner;

            public Semaphore(int count)
            {
                _inner = new System.Threading.Semaphore(count, count);
            }
        }
    }
}
