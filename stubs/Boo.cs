// Stand-in for the Boo runtime call that src/ uses (Boo.Lang.Runtime.RuntimeServices.op_Addition):
// a string joined with a value, either way round.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, object rhs)
        {
            return lhs + rhs;
        }

        public static string op_Addition(object lhs, string rhs)
        {
            return lhs + rhs;
        }
    }
}
