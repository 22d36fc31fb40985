// Stand-in for the maker's SharedResources library (not available).
// Holds N, the factory for NotifyingProperty<T> fields of view models.

using System;
using System.Linq.Expressions;

namespace SharedResources
{
    public static class N
    {
        /// <summary><c>N.Create&lt;bool&gt;("IsLoaded")</c>: the value starts as default(T).</summary>
        public static NotifyingProperty<T> Create<T>(string name)
        {
            return new NotifyingProperty<T>(name, default(T));
        }

        /// <summary><c>N.Create("IsLoaded", false)</c>.</summary>
        public static NotifyingProperty<T> Create<T>(string name, T defaultValue)
        {
            return new NotifyingProperty<T>(name, defaultValue);
        }

        /// <summary><c>N.Create(() => default(MyViewModel).IsLoaded)</c>: the name is the member's name.</summary>
        public static NotifyingProperty<T> Create<T>(Expression<Func<T>> property)
        {
            return new NotifyingProperty<T>(PropertyName.Of(property), default(T));
        }

        /// <summary><c>N.Create(() => default(MyViewModel).IsLoaded, false)</c>.</summary>
        public static NotifyingProperty<T> Create<T>(Expression<Func<T>> property, T defaultValue)
        {
            return new NotifyingProperty<T>(PropertyName.Of(property), defaultValue);
        }
    }

    /// <summary>Reads the member name out of <c>() => x.Property</c>.</summary>
    internal static class PropertyName
    {
        public static string Of(LambdaExpression expression)
        {
            if (expression == null) throw new ArgumentNullException(nameof(expression));

            var body = expression.Body;
            while (body is UnaryExpression unary
                   && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
            {
                body = unary.Operand;
            }

            var member = body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("The expression must be a property or field access, e.g. () => Name.",
                    nameof(expression));
            }

            return member.Member.Name;
        }
    }
}
