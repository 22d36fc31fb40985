using System;
using System.Linq.Expressions;
using Launcher.Properties;

namespace Launcher.ViewModels
{
    /// <summary>
    /// Value adapter over one application setting, named by an expression such as
    /// <c>a =&gt; a.SkipIntro</c>. Writing the value changes the setting in memory; the settings
    /// are saved with the rest of them.
    /// </summary>
    internal class AppSettingsValueAdapter<T> : GenericValueAdapter<IApplicationSettings, T>
    {
        public AppSettingsValueAdapter(IApplicationSettings settings, Expression<Func<IApplicationSettings, T>> property)
            : base(settings, property)
        {
        }
    }

    /// <summary>
    /// As <see cref="AppSettingsValueAdapter{T}"/>, but a null value is not written back, so a
    /// cleared selection keeps the stored setting.
    /// </summary>
    internal class AppSettingsIgnoreNullValueAdapter<T> : AppSettingsValueAdapter<T>
    {
        public AppSettingsIgnoreNullValueAdapter(IApplicationSettings settings, Expression<Func<IApplicationSettings, T>> property)
            : base(settings, property)
        {
        }

        public override T Value
        {
            get { return base.Value; }
            set
            {
                if (value != null)
                {
                    base.Value = value;
                }
            }
        }
    }
}
