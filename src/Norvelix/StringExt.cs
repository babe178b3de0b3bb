/*
 * Compares strings by exact ordinal value; two nulls count as equal.
 */
namespace Norvelix
{
    public static class StringExt
    {
        public static bool IsEqual(this string self, string other)
        {
            return string.Equals(self, other, System.StringComparison.Ordinal);
        }
    }
}
