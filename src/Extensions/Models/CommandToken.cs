/*
 * Value identifying a kind of command by a Guid; equality, hashing and both operators compare only
 * that Guid.
 */
using System;

namespace Launcher.Extensions.Models
{
    public struct CommandToken : IEquatable<CommandToken>
    {
        public Guid Id { get; private set; }

        public CommandToken(Guid id)
        {
            // Assigning the default value first fully initializes the struct, which the language
            // requires before a property setter can run in a struct constructor.
            this = new CommandToken();
            this.Id = id;
        }

        public bool Equals(CommandToken other)
        {
            return this.Id.Equals(other.Id);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj is CommandToken && this.Equals((CommandToken) obj);
        }

        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }

        public static bool operator ==(CommandToken left, CommandToken right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(CommandToken left, CommandToken right)
        {
            return !left.Equals(right);
        }
    }
}
