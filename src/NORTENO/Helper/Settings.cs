/*
 * Exposes a read-only maximum chunked file size, fixed at 1.
 */
namespace NORTENO.Helper
{
    public static class Settings
    {
        public static int MaxChunkedFileSize { get; } = 1;

    }
}
