// Stand-in for the maker's Utils library (not available): copies the properties two objects share
// by name and type.
namespace Utils.Mapper
{
    using System.Linq;
    using System.Reflection;

    public static class Mapper
    {
        /// <summary>
        /// Sets each public writable property of the target from the readable source property of the
        /// same name whose type it accepts.
        /// </summary>
        public static void SetProperties(object source, object target)
        {
            var sourceProperties = source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(t => t.CanRead && t.GetIndexParameters().Length == 0);
            foreach (var sourceProperty in sourceProperties)
            {
                var targetProperty = target.GetType().GetProperty(sourceProperty.Name, BindingFlags.Public | BindingFlags.Instance);
                if (targetProperty == null || targetProperty.GetIndexParameters().Length != 0)
                {
                    continue;
                }
                var setter = targetProperty.GetSetMethod();
                if (setter == null || !targetProperty.PropertyType.IsAssignableFrom(sourceProperty.PropertyType))
                {
                    continue;
                }
                setter.Invoke(target, new[] { sourceProperty.GetValue(source) });
            }
        }
    }
}
