// Stand-in for the maker's Utils library (not available): LoggerUtils, which hands out a log4net
// logger named after the class that asks for it.
namespace Utils
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using log4net;

    public static class LoggerUtils
    {
        /// <summary>Returns the logger named after the declaring type of the calling method.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ILog CreateForCurrentClass()
        {
            var method = new StackFrame(1, false).GetMethod();
            Type type = method != null ? method.DeclaringType : null;
            // Static field initializers run in .cctor, lambdas and iterators in nested
            // compiler-generated classes: walk out to the class the code was written in.
            while (type != null && type.DeclaringType != null && type.Name.Contains("<"))
                type = type.DeclaringType;
            return type != null ? LogManager.GetLogger(type) : LogManager.GetLogger("Utils");
        }
    }
}
