// Stand-in for the maker's Utils library (not available): WebUtility, URL and HTML encoding
// helpers (System.Web's, which include UrlPathEncode).
namespace Utils.Web
{
    using System.Web;

    public static class WebUtility
    {
        public static string UrlDecode(string value)
        {
            return HttpUtility.UrlDecode(value);
        }

        public static string HtmlDecode(string value)
        {
            return HttpUtility.HtmlDecode(value);
        }

        /// <summary>Encodes the path part of a URL (spaces become %20).</summary>
        public static string UrlPathEncode(string value)
        {
            return HttpUtility.UrlPathEncode(value);
        }
    }
}
