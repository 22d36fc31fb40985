/*
 * Returns the running WPF Application object cast to the IApp interface.
 */
using System.Windows;

namespace Launcher
{
    public class ApplicationLocator : IApplicationLocator
    {
        public IApp Current
        {
            get
            {
                return (IApp)Application.Current;
            }
        }
    }
}
