using System;
using System.Runtime.Serialization;
using Launcher.Extensions;
using SteamLayerWrap;
using Utils;

namespace Launcher.Steam
{
    /// <summary>
    /// Exception raised when Steam interface is called while
    /// Steam is not initialized.
    /// </summary>
    public class SteamNotInitializedException : InvalidOperationException
    {
        /// <summary>
        /// 
        /// </summary>
        public SteamNotInitializedException()
            : base("Steam is not initialized")
        { }
        /// <summary>
        /// 
        /// </summary>
        public SteamNotInitializedException(Exception inner)
            : base("Steam is not initialized", inner)
        { }

        /// <summary>Initializes a new instance of the <see cref="T:System.InvalidOperationException" /> class with serialized data.</summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        /// <exception cref="T:System.ArgumentNullException">The <paramref name="info" /> parameter is null.</exception>
        /// <exception cref="T:System.Runtime.Serialization.SerializationException">The class name is null or <see cref="P:System.Exception.HResult" /> is zero (0).</exception>
        protected SteamNotInitializedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
