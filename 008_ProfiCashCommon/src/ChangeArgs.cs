/*
 * Carries one property change: name, hint, identity, old and new values.
 */
namespace ProfiCash.Common
{
    public class ChangeArgs
    {
        public string PropertyName;
        public string Hint;
        public string Identity;
        public object OldValue;
        public object NewValue;
    }
}
