/*
 * Exception raised when developer news data cannot be parsed. It has the usual constructor set,
 * including the protected serialization constructor that a Serializable exception needs in order
 * to be rebuilt.
 */
using System;
using System.Runtime.Serialization;

namespace Launcher.News {
  [Serializable]
  public class UnableParseDeveloperNewsDataException : Exception {
    protected UnableParseDeveloperNewsDataException() {
    }

    public UnableParseDeveloperNewsDataException(string message) : base( message ) {
    }

    public UnableParseDeveloperNewsDataException(string message, Exception inner) : base( message, inner ) {
    }

    protected UnableParseDeveloperNewsDataException(
      SerializationInfo info,
      StreamingContext context) : base( info, context ) {
    }
  }
}
