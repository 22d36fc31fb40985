/*
 * Immutable failure result of a mod integrity check. It carries a reason plus, depending on the
 * constructor used, a meta string or the exception that caused it.
 */
using System;

namespace Launcher.Extensions
{
    internal class ModCorruptedResult : IModIntegrityCheckerResult
    {
        public ModCorruptionReason Reason { get; private set; }

        public Exception Exception { get; private set; }

        public string MetaInfo { get; private set; }

        public ModCorruptedResult(ModCorruptionReason reason)
        {
            this.Reason = reason;
        }
        public ModCorruptedResult(ModCorruptionReason reason, string meta) : this(reason)
        {
            this.MetaInfo = meta;
        }
        public ModCorruptedResult(ModCorruptionReason reason, Exception exception) : this(reason)
        {
            this.Exception = exception;
        }

        /// <summary>
        /// A null exception or meta string formats as empty, e.g. 'ModCorruptedResult - Reason:
        /// AddonFolderNotFound, Exception: , Meta: '.
        /// </summary>
        public override string ToString()
        {
            return typeof(ModCorruptedResult).Name + " - " + string.Format("Reason: {0}, Exception: {1}, Meta: {2}", this.Reason, this.Exception, this.MetaInfo);
        }

        /// <summary>
        /// Equality and the hash use only Reason, so results with the same reason but different
        /// exceptions or meta are equal. The exact-type check in Equals(object) keeps subclasses
        /// unequal.
        /// </summary>
        protected bool Equals(ModCorruptedResult other)
        {
            return this.Reason == other.Reason;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return this.Equals((ModCorruptedResult) obj);
        }

        public override int GetHashCode()
        {
            return (int)this.Reason;
        }
    }
}
