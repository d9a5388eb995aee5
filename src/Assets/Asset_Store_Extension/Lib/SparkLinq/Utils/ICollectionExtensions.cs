namespace SparkLinq
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A static class that provides extensions methods for collections.
    /// </summary>
    public static class ICollectionExtensions
    {
        /// <summary>
        /// Creates an array from a <see cref="ICollection{T}"/>.
        /// </summary>
        /// <typeparam name="T">The type of the elements of <paramref name="collection"/>.</typeparam>
        /// <param name="collection">An <see cref="ICollection{T}"/>  to create an array from.</param>
        /// <returns>An array of <typeparamref name="T"/>.</returns>
        /// <exception cref="ArgumentNullException"> <paramref name="collection"/> is null.</exception>
        public static T[] ToArray<T>(this ICollection<T> collection)
        {
            int length = collection.Count;
            // The array is sized from Count before enumerating, so the enumerator must yield
            // exactly Count items. This holds while the collection is not changed during the call.
            // An empty collection gives an empty array.
            T[] array = new T[length];
            int index = 0;

            foreach (var item in collection)
            {
                array[index] = item;
                index++;
            }

            return array;
        }

        /// <summary>
        /// Creates a <see cref="Dictionary{TKey, TValue}"/> from an <see cref="ICollection{T}"/> according to
        /// a specified key selector function and an element selector function.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of <paramref name="collection"/>.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by <paramref name="keySelector"/>.</typeparam>
        /// <typeparam name="TValue">The type of the values returned by <paramref name="valueSelector"/>.</typeparam>
        /// <param name="collection">An <see cref="ICollection{T}"/> to create a <see cref="Dictionary{TKey, TValue}"/> from.</param>
        /// <param name="keySelector">A transform function to produce a key for each element.</param>
        /// <param name="valueSelector">A transform function to produce a value for each element.</param>
        /// <returns>A <see cref="Dictionary{TKey, TValue}"/> that contains values of type TValue selected from the input sequence.</returns>
        /// <exception cref="ArgumentException"> <paramref name="keySelector"/> produces duplicate keys.</exception>
        /// <exception cref="ArgumentNullException"> <paramref name="collection"/>, <paramref name="keySelector"/> or <paramref name="valueSelector"/> is null.</exception>
        public static Dictionary<TKey, TValue> ToDictionary<TSource, TKey, TValue>(this ICollection<TSource> collection, Func<TSource, TKey> keySelector, Func<TSource, TValue> valueSelector)
        {
            int length = collection.Count;
            // Each element adds one entry, so Count is the exact capacity.
            Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>(length);

            foreach (var value in collection)
            {
                // keySelector runs before valueSelector, because arguments are evaluated left to
                // right. A duplicate key throws ArgumentException and a null key
                // ArgumentNullException, and the partly filled dictionary is discarded.
                dictionary.Add(keySelector(value), valueSelector(value));
            }

            return dictionary;
        }

        /// <summary>
        /// Creates a <see cref="List{T}"/> from an <see cref="ICollection{T}"/>.
        /// </summary>
        /// <typeparam name="T"> The type of the elements of <paramref name="list"/>. </typeparam>
        /// <param name="list"> An <see cref="ICollection{T}"/> to create a <see cref="List{T}"/>  from. </param>
        /// <returns>
        /// A <see cref="List{T}"/> that contains elements from the input sequence. </returns>
        /// <exception cref="ArgumentNullException"> <paramref name="list"/> is null.</exception>
        public static List<T> ToList<T>(this ICollection<T> list)
        {
            // The new list copies the elements in enumeration order. Adding to or removing from
            // either one afterwards does not affect the other.
            return new List<T>(list);
        }
    }
}
