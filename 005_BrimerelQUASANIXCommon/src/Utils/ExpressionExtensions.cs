using System;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Reflection;

namespace Brimerel.QUASANIX.Common.Utils
{
    /// <summary>
    /// This static class extends the Expression class with a GetPropertyName method
    /// </summary>
    public static class ExpressionExtensions
    {
        /// <summary>
        /// GetPropertyName method
        /// </summary>
        /// <param name="expression">Expression as input</param>
        /// <typeparam name="T">T class</typeparam>
        /// <typeparam name="TResult">TResult class</typeparam>
        /// <remarks>
        /// This method returns the property name of the expression, if the expression
        /// does not point to a property, it will return null
        /// </remarks>
        /// <returns>
        /// Return the property name as a string
        /// </returns>
        public static string GetPropertyName<T, TResult>(Expression<Func<T, TResult>> expression)
        {
            MemberExpression memberExpression;
            // Value-type properties boxed to object, or converted, arrive wrapped in a Convert
            // node, so the operand is unwrapped first.
            if (expression.Body is UnaryExpression)
            {
                UnaryExpression unaryExpression = expression.Body as UnaryExpression;
                memberExpression = unaryExpression.Operand as MemberExpression;
            }
            else
            {
                memberExpression = expression.Body as MemberExpression;
            }

            Debug.Assert(memberExpression != null, "Please provide a lambda expression like 'n => n.PropertyName'");

            if (memberExpression != null)
            {
                // A field access yields a MemberExpression that is not a PropertyInfo, so it ends
                // in null.
                PropertyInfo propertyInfo = memberExpression.Member as PropertyInfo;

                if (propertyInfo != null)
                {
                    return propertyInfo.Name;
                }
            }

            // This is reached for non-property expressions; in release builds the asserts vanish
            // and null is returned.
            Debug.Assert(false, "Please provide a lambda expression like 'n => n.PropertyName'");
            return null;
        }
    }
}
