/*
 * Fixed publisher and product names, the two values ClickOnceHelper matches registry entries
 * against.
 */
namespace Syrovex.Common
{
    public static class Globals
    {
        public const string PublisherName = "Syrovex";
        public const string ProductName = "Syrovex Desktop";
    }
}
