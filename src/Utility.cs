/*
 * Offers extension helpers. GetName returns the name of the member a lambda accesses, and Swap
 * exchanges two list elements after checking both indices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace ZENVAFEN.Core
{
    public static class Utility
    {
        private const string PROPERTY_EXPRESSION_NAME = "expression";
        private const string EXCEPTION_EXPRESSION_MUST_BE_MEMBER_ACCESS_EXPRESSION = "The expression must be a member access expression.";

        public static string GetName<T>(this Expression<Func<T>> expression)
        {
            if (expression == null)
            {
                throw new ArgumentNullException(PROPERTY_EXPRESSION_NAME);
            }

            // Only a bare member access passes: () => x.Count gives "Count", and x => x.A.B gives
            // "B", the outermost member. A body that is a conversion, such as a value-type
            // property boxed to object, is not a MemberExpression and throws.
            MemberExpression memberExpression = expression.Body as MemberExpression;

            if (memberExpression == null)
            {
                throw new ArgumentException(EXCEPTION_EXPRESSION_MUST_BE_MEMBER_ACCESS_EXPRESSION, PROPERTY_EXPRESSION_NAME);
            }

            return memberExpression.Member.Name;
        }

        public static string GetName<TIn, TOut>(this Expression<Func<TIn, TOut>> expression)
        {
            if (expression == null)
            {
                throw new ArgumentNullException(PROPERTY_EXPRESSION_NAME);
            }

            MemberExpression memberExpression = expression.Body as MemberExpression;

            if (memberExpression == null)
            {
                throw new ArgumentException(EXCEPTION_EXPRESSION_MUST_BE_MEMBER_ACCESS_EXPRESSION, PROPERTY_EXPRESSION_NAME);
            }

            return memberExpression.Member.Name;
        }

        public static void Swap<T>(this IList<T> list, int index1, int index2)
        {
            // Both indices are checked before any write, so an out-of-range index throws
            // IndexOutOfRangeException and leaves the list untouched; equal indices make the swap
            // a no-op.
            ValidateListIndex(list.Count, index1);
            ValidateListIndex(list.Count, index2);

            T tmp = list[index1];
            list[index1] = list[index2];
            list[index2] = tmp;
        }

        private static void ValidateListIndex(int listCount, int index)
        {
            if (index < 0 || index >= listCount)
            {
                throw new IndexOutOfRangeException();
            }
        }
    }
}
