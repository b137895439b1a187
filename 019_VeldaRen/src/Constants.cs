/*
 * Shared constants: the gzip encoding and UTF-8 charset names, a default binary content type, and
 * a 4096-byte buffer size.
 */
namespace VeldaRen
{
    public class Constants
    {
        public const string CONTENT_ENCODING_GZIP = "gzip";
        public const string CHARSET_UTF8 = "utf-8";
        public const string CTYPE_DEFAULT = "application/octet-stream";
        public const int READ_BUFFER_SIZE = 4 * 1024;
    }
}
