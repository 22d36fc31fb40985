/*
 * Wraps a string key with case-insensitive equality and with implicit conversions to and from
 * string, so it can be passed wherever a string is expected.
 */
using System;
using Utils;

namespace Launcher.Extensions
{
    public class StorageId : IEquatable<StorageId>
    {
        public string Key { get; private set; }

        public StorageId([NotNull]string key)
        {
            // The implicit conversion from string calls this constructor, so this guard also runs
            // for every converted string.
            Guard.Argument.StringIsNotNullOrWhitespace(key, nameof(key));
            Key = key;
        }

        /// <summary>
        /// Converting a null StorageId throws, because Key is read without a null check.
        /// </summary>
        public static implicit operator string(StorageId storageId)
        {
            return storageId.Key;
        }

        public static implicit operator StorageId(string s)
        {
            return new StorageId(s);
        }

        /// <summary>
        /// Compares keys ignoring case, so "Save" and "SAVE" are equal. Passing a null other throws
        /// here, while the object overload returns false for null.
        /// </summary>
        public bool Equals(StorageId other)
        {
            return string.Equals(Key, other.Key, StringComparison.InvariantCultureIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((StorageId) obj);
        }

        /// <summary>
        /// Upper-invariant hashing pairs with the case-insensitive Equals, so abc and ABC hash
        /// alike.
        /// </summary>
        public override int GetHashCode()
        {
            return Key?.ToUpperInvariant().GetHashCode() ?? 0;
        }

        public static bool operator ==(StorageId left, StorageId right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(StorageId left, StorageId right)
        {
            return !Equals(left, right);
        }

        public override string ToString()
        {
            return Key ?? "";
        }
    }
}
