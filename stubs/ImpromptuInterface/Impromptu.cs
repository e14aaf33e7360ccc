// Stand-in for the ImpromptuInterface package: only Impromptu.InvokeSet, handed on to Dynamitey.

namespace ImpromptuInterface
{
    public static class Impromptu
    {
        /// <summary>
        /// Sets the member `name` of `target` to `value`, as a dynamic member set would.
        /// </summary>
        public static object InvokeSet(object target, string name, object value)
        {
            return Dynamitey.Dynamic.InvokeSet(target, name, value);
        }
    }
}
