// Stand-in for the UnityScript (Boo) runtime: the conversion that compiled scripts call.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // A value already of the type is kept; any other is converted.
        public static object Coerce(object value, System.Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value;
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
