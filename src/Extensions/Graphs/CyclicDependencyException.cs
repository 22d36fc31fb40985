using System;

namespace Launcher.Extensions.Graphs
{
    /// <summary>
    /// Thrown when dependencies form a cycle, so no load order can satisfy them.
    /// </summary>
    [Serializable]
    public class CyclicDependencyException : Exception
    {
        public CyclicDependencyException(string message) : base(message)
        {
        }
    }
}
