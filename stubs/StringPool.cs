// Stand-in for the program's hidden string table, which is not decoded: every offset gives an
// empty string.
namespace App
{
    internal static class StringPool
    {
        public static string ReadString(int offset)
        {
            return string.Empty;
        }
    }
}
