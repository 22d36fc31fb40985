using System;

namespace Launcher.Tests
{
    /// <summary>
    /// Runs a static method in a new application domain, so that static state (Config's values,
    /// the settings provider's paths) starts afresh as in a new start of the program.
    /// </summary>
    internal static class FreshAppDomain
    {
        public static object Run(CrossAppDomainDelegate callback, object argument = null)
        {
            var domain = AppDomain.CreateDomain("fresh", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("argument", argument);
                domain.DoCallBack(callback);
                return domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        public static object Argument
        {
            get { return AppDomain.CurrentDomain.GetData("argument"); }
        }

        public static object Result
        {
            set { AppDomain.CurrentDomain.SetData("result", value); }
        }
    }
}
