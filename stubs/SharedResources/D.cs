// Stand-in for the maker's SharedResources library (not available).
// Holds D, a short form of DependencyProperty.Register.

using System.Windows;

namespace SharedResources
{
    public static class D
    {
        /// <summary>Registers property <paramref name="name"/> of type TValue on TOwner, default default(TValue).</summary>
        public static DependencyProperty Register<TValue, TOwner>(string name)
            where TOwner : DependencyObject
        {
            return DependencyProperty.Register(name, typeof(TValue), typeof(TOwner),
                new PropertyMetadata(default(TValue)));
        }
    }
}
