// Stand-in for the Boo runtime (Boo.Lang), which code compiled from UnityScript calls. Only the
// equality operator that HookControl uses.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>Null-safe equality: two nulls are equal, a null and an object are not.</summary>
        public static bool EqualityOperator(object lhs, object rhs)
        {
            return lhs == null ? rhs == null : lhs.Equals(rhs);
        }
    }
}
