namespace SparkLinq
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A static class that provides extensions methods for dictionaries.
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Determines the number of elements in the dictionary that satisfy a condition.
        /// </summary>
        /// <typeparam name="TKey">The type of the keys of <paramref name="dictionary"/>.</typeparam>
        /// <typeparam name="TValue">The type of the values of <paramref name="dictionary"/>.</typeparam>
        /// <param name="dictionary">The <see cref="IDictionary{TKey, TValue}"/> to execute the query.</param>
        /// <param name="predicate">
        /// A function that tests each element for a condition.
        /// The first argument of <paramref name="predicate" /> is the key of the element and the second argument is the value of the element.
        /// </param>
        /// <returns>A number that represents how many elements in the dictionary satisfy the condition in the predicate function.  </returns>
        /// <exception cref="ArgumentNullException"> <paramref name="dictionary"/> or <paramref name="predicate"/> is null</exception>
        public static int Count<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, Func<TKey, TValue, bool> predicate)
        {
            // The predicate runs exactly once per entry, so the result is between 0 and Count; an
            // empty dictionary gives 0.
            int count = 0;

            foreach (var pair in dictionary)
            {
                if (predicate(pair.Key, pair.Value))
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Retrieves the first element of a dictionary that satisfies a specified condition.
        /// </summary>
        /// <typeparam name="TKey">The type of the keys of <paramref name="dictionary"/>.</typeparam>
        /// <typeparam name="TValue">The type of the values of <paramref name="dictionary"/>.</typeparam>
        /// <param name="dictionary">The <see cref="IDictionary{TKey, TValue}"/> to search.</param>
        /// <param name="predicate">
        /// A function to test each element for a condition.
        /// The first argument of <paramref name="predicate" /> is the key of the element and the second argument is the value of the element.
        /// </param>
        /// <returns>
        /// The first element in the dictionary that passes the test specified by <paramref name="predicate" />.
        /// </returns>
        /// <exception cref="ArgumentNullException"> <paramref name="dictionary"/> or <paramref name="predicate"/> is null.</exception>
        public static KeyValuePair<TKey, TValue> Find<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, Func<TKey, TValue, bool> predicate)
        {
            foreach (var pair in dictionary)
            {
                if (predicate(pair.Key, pair.Value))
                {
                    return pair;
                }
            }

            // When no entry matches, the result is a pair holding default(TKey) and
            // default(TValue), which cannot be told apart from a real entry holding those
            // defaults. An empty dictionary always gives this result.
            return default(KeyValuePair<TKey, TValue>);
        }

        /// <summary>
        /// Retrieves all elements of a dictionary that satisfy a specified condition.
        /// </summary>
        /// <typeparam name="TKey">The type of the keys of <paramref name="dictionary"/>.</typeparam>
        /// <typeparam name="TValue">The type of the values of <paramref name="dictionary"/>.</typeparam>
        /// <param name="dictionary">The <see cref="IDictionary{TKey, TValue}"/> to search.</param>
        /// <param name="predicate">
        /// A function to test each element for a condition.
        /// The first argument of <paramref name="predicate" /> is the key of the element and the second argument is the value of the element.
        /// </param>
        /// <returns>
        /// A dictionary that contains all elements in the dictionary that pass the test specified by <paramref name="predicate" />.
        /// </returns>
        /// <exception cref="ArgumentNullException"> <paramref name="dictionary"/> or <paramref name="predicate"/> is null.</exception>
        public static Dictionary<TKey, TValue> FindAll<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, Func<TKey, TValue, bool> predicate)
        {
            // Capacity is the source count, an upper bound on the matches. With 1000 entries and 3
            // matches, the table is still sized for 1000. The result uses the default key
            // comparer, whatever comparer the source uses.
            Dictionary<TKey, TValue> result = new Dictionary<TKey, TValue>(dictionary.Count);

            foreach (var pair in dictionary)
            {
                if (predicate(pair.Key, pair.Value))
                {
                    result.Add(pair.Key, pair.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// Retrieves all keys of elements of a dictionary that satisfy a specified condition.
        /// </summary>
        /// <typeparam name="TKey">The type of the keys of <paramref name="dictionary"/>.</typeparam>
        /// <typeparam name="TValue">The type of the values of <paramref name="dictionary"/>.</typeparam>
        /// <param name="dictionary">The <see cref="IDictionary{TKey, TValue}"/> to search.</param>
        /// <param name="predicate">
        /// A function to test each element for a condition.
        /// The first argument of <paramref name="predicate" /> is the key of the element and the second argument is the value of the element.
        /// </param>
        /// <returns>A <see cref="List{T}"/> of keys that contains all keys in the dictionary that pass the test specified by <paramref name="predicate" />.</returns>
        /// <exception cref="ArgumentNullException"> <paramref name="dictionary"/> or <paramref name="predicate"/> is null.</exception>
        public static List<TKey> FindAllKeys<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, Func<TKey, TValue, bool> predicate)
        {
            // Sized for the case where every entry matches, so adding never forces the list to
            // grow. Keys come out in enumeration order.
            List<TKey> keys = new List<TKey>(dictionary.Count);

            foreach (var pair in dictionary)
            {
                if (predicate(pair.Key, pair.Value))
                {
                    keys.Add(pair.Key);
                }
            }

            return keys;
        }

        /// <summary>
        /// Retrieves all values of elements of a dictionary that satisfy a specified condition.
        /// </summary>
        /// <typeparam name="TKey">The type of the keys of <paramref name="dictionary"/>.</typeparam>
        /// <typeparam name="TValue">The type of the values of <paramref name="dictionary"/>.</typeparam>
        /// <param name="dictionary">The <see cref="IDictionary{TKey, TValue}"/> to search.</param>
        /// <param name="predicate">
        /// A function to test each element for a condition.
        /// The first argument of <paramref name="predicate" /> is the key of the element and the second argument is the value of the element.
        /// </param>
        /// <returns>A <see cref="List{T}"/> of values that contains all values in the dictionary that pass the test specified by <paramref name="predicate" />.</returns>
        /// <exception cref="ArgumentNullException"> <paramref name="dictionary"/> or <paramref name="predicate"/> is null.</exception>
        public static List<TValue> FindAllValues<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, Func<TKey, TValue, bool> predicate)
        {
            // Sized for the case where every entry matches. Values may repeat in the result,
            // because distinct keys can hold equal values.
            List<TValue> values = new List<TValue>(dictionary.Count);

            foreach (var pair in dictionary)
            {
                if (predicate(pair.Key, pair.Value))
                {
                    values.Add(pair.Value);
                }
            }

            return values;
        }

        /// <summary>
        /// Retrieves the key of the first element of a dictionary that satisfies a specified condition.
        /// </summary>
        /// <typeparam name="TKey">The type of the keys of <paramref name="dictionary"/>.</typeparam>
        /// <typeparam name="TValue">The type of the values of <paramref name="dictionary"/>.</typeparam>
        /// <param name="dictionary">The <see cref="IDictionary{TKey, TValue}"/> to search.</param>
        /// <param name="predicate">
        /// A function to test each element for a condition.
        /// The first argument of <paramref name="predicate" /> is the key of the element and the second argument is the value of the element.
        /// </param>
        /// <returns>The key of the first element in the dictionary that passes the test specified by <paramref name="predicate" />.</returns>
        /// <exception cref="ArgumentNullException"> <paramref name="dictionary"/> or <paramref name="predicate"/> is null.</exception>
        public static TKey FindKey<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, Func<TKey, TValue, bool> predicate)
        {
            foreach (var pair in dictionary)
            {
                if (predicate(pair.Key, pair.Value))
                {
                    return pair.Key;
                }
            }

            // default(TKey) is also what comes back for a matching entry whose key is that
            // default, e.g. 0 for int. A caller that must detect absence has to test for it
            // separately.
            return default(TKey);
        }

        /// <summary>
        /// Retrieves the value of the first element of a dictionary that satisfies a specified condition.
        /// </summary>
        /// <typeparam name="TKey">The type of the keys of <paramref name="dictionary"/>.</typeparam>
        /// <typeparam name="TValue">The type of the values of <paramref name="dictionary"/>.</typeparam>
        /// <param name="dictionary">The <see cref="IDictionary{TKey, TValue}"/> to search.</param>
        /// <param name="predicate">
        /// A function to test each element for a condition.
        /// The first argument of <paramref name="predicate" /> is the key of the element and the second argument is the value of the element.
        /// </param>
        /// <returns>The value of the first element in the dictionary that passes the test specified by <paramref name="predicate" />.</returns>
        /// <exception cref="ArgumentNullException"> <paramref name="dictionary"/> or <paramref name="predicate"/> is null.</exception>
        public static TValue FindValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, Func<TKey, TValue, bool> predicate)
        {
            foreach (var pair in dictionary)
            {
                if (predicate(pair.Key, pair.Value))
                {
                    return pair.Value;
                }
            }

            // With no match the default value is returned, e.g. 0 for int or null for a reference
            // type, the same as for a matching entry holding that value.
            return default(TValue);
        }

        /// <summary>
        /// Determines the key of a specified value of an <see cref="IEquatable{T}"/> item in the dictionary.
        /// </summary>
        /// <typeparam name="TKey">The type of the keys of <paramref name="dictionary"/>.</typeparam>
        /// <typeparam name="TValue">The type of <paramref name="value"/>. It must implement the <see cref="IEquatable{T}"/> interface.</typeparam>
        /// <param name="dictionary">The <see cref="IDictionary{TKey, TValue}"/> to execute the query.</param>
        /// <param name="value">The element to determine the key of.</param>
        /// <returns>
        /// The key of the specified value of an <see cref="IEquatable{T}"/> item in the dictionary.
        /// </returns>
        /// <exception cref="ArgumentNullException"> <paramref name="dictionary"/> is null.</exception>
        public static TKey GetKey<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TValue value) where TValue : IEquatable<TValue>
        {
            // This is a linear scan, O(n). If several entries share the value, the key of
            // whichever one the enumerator reaches first is returned, and Dictionary does not
            // promise an enumeration order.
            foreach (var pair in dictionary)
            {
                // EqualityComparer<TValue>.Default calls IEquatable<TValue>.Equals and handles
                // null on either side, so looking up null finds an entry whose value is null.
                if (EqualityComparer<TValue>.Default.Equals(pair.Value, value))
                {
                    return pair.Key;
                }
            }

            // Same ambiguity as FindKey: a found default key and no match look alike. TryGetKey
            // reports absence through its bool.
            return default(TKey);
        }

        /// <summary>
        /// Remove every <see cref="KeyValuePair{TKey, TValue}"/> of the specified elements.
        /// </summary>
        /// <typeparam name="TKey">The type of the keys of <paramref name="dictionary"/>.</typeparam>
        /// <typeparam name="TValue">The type of the values of <paramref name="dictionary"/>.</typeparam>
        /// <param name="dictionary">The <see cref="Dictionary{TKey, TValue}"/> to remove elements from.</param>
        /// <param name="predicate">
        /// A function to test each element for a condition.
        /// The first argument of <paramref name="predicate" /> is the key of the element and the second argument is the value of the element.
        /// </param>
        /// <returns>
        /// The <see cref="Dictionary{TKey, TValue}"/> of the specified type of keys and values without the
        /// specified elements.
        /// </returns>
        /// <exception cref="ArgumentNullException"> <paramref name="dictionary"/> or <paramref name="predicate"/> is null.</exception>
        public static Dictionary<TKey, TValue> RemoveAll<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, Func<TKey, TValue, bool> predicate)
        {
            // Keys are gathered in a first pass and removed in a second, because changing a
            // Dictionary while it is being enumerated can make the enumerator throw
            // InvalidOperationException. Capacity is the full count, the most keys that could
            // match.
            List<TKey> keysToRemove = new List<TKey>(dictionary.Count);

            foreach (var pair in dictionary)
            {
                if (predicate(pair.Key, pair.Value))
                {
                    keysToRemove.Add(pair.Key);
                }
            }

            int length = keysToRemove.Count;

            for (int index = 0; index < length; index++)
            {
                dictionary.Remove(keysToRemove[index]);
            }

            // The argument itself is modified and returned, not a copy. Returning it only allows
            // calls to be chained.
            return dictionary;
        }

        /// <summary>
        /// Projects every element of a dictionary into a list.
        /// </summary>
        /// <typeparam name="TSourceKey">The type of the keys of <paramref name="dictionary"/>.</typeparam>
        /// <typeparam name="TSourceValue">The type of the values of <paramref name="dictionary"/>.</typeparam>
        /// <typeparam name="T">The type of the values returned by <paramref name="selector" />.</typeparam>
        /// <param name="dictionary">The <see cref="IDictionary{TKey, TValue}"/> to execute the query.</param>
        /// <param name="selector">
        /// A transformation function to apply to each element.
        /// The first argument of <paramref name="selector" /> is the key of the element and the second argument is the value of the element.
        /// </param>
        /// <returns>
        /// A <see cref="List{T}"/> of values resulting from invoking a transform function on every element of dictionary.
        /// </returns>
        /// <exception cref="ArgumentNullException"> <paramref name="dictionary"/> or <paramref name="selector"/> is null.</exception>
        public static List<T> Select<TSourceKey, TSourceValue, T>(this IDictionary<TSourceKey, TSourceValue> dictionary, Func<TSourceKey, TSourceValue, T> selector)
        {
            // The selector runs exactly once per entry, and results keep the enumeration order.
            // The list is sized exactly to the count, so it never grows.
            List<T> results = new List<T>(dictionary.Count);

            foreach (var pair in dictionary)
            {
                results.Add(selector(pair.Key, pair.Value));
            }

            return results;
        }

        /// <summary>
        /// Projects every element of a dictionary into a dictionary.
        /// </summary>
        /// <typeparam name="TSourceKey">The type of the keys of <paramref name="dictionary"/>.</typeparam>
        /// <typeparam name="TSourceValue">The type of the values of <paramref name="dictionary"/>.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by <paramref name="keySelector" />.</typeparam>
        /// <typeparam name="TValue">The type of the values returned by <paramref name="valueSelector" />.</typeparam>
        /// <param name="dictionary">The <see cref="IDictionary{TKey, TValue}"/> to execute the query.</param>
        /// <param name="keySelector">
        /// A transformation function to apply to each element to determine the key of the resulting <see cref="KeyValuePair{TKey, TValue}" />.
        /// </param>
        /// <param name="valueSelector">
        /// A transformation function to apply to each element to determine the value of the resulting <see cref="KeyValuePair{TKey, TValue}" />.
        /// </param>
        /// <returns>
        /// A new <see cref="Dictionary{TKey, TValue}"/> with the keys resulting from invoking the transform function
        /// <paramref name="keySelector"/> on every element of the <paramref name="dictionary"/> and the values
        /// resulting from invoking the transform function <paramref name="valueSelector"/> on every element of
        /// <paramref name="dictionary"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="dictionary"/>, <paramref name="keySelector"/> or <paramref name="valueSelector"/> is null.
        /// </exception>
        public static Dictionary<TKey, TValue> Select<TSourceKey, TSourceValue, TKey, TValue>(
            this IDictionary<TSourceKey, TSourceValue> dictionary,
            Func<TSourceKey, TSourceValue, TKey> keySelector,
            Func<TSourceKey, TSourceValue, TValue> valueSelector)
        {
            // This binds to the ToDictionary overload with two selectors, so it shares its rules:
            // a duplicate or null key produced by keySelector throws, and no partial result is
            // returned.
            return dictionary.ToDictionary(keySelector, valueSelector);
        }

        /// <summary>
        /// Creates an array from a <see cref="IDictionary{TKey, TValue}"/>.
        /// </summary>
        /// <typeparam name="TKey">The type of the keys of <paramref name="dictionary"/>.</typeparam>
        /// <typeparam name="TValue">The type of the values of <paramref name="dictionary"/>.</typeparam>
        /// <param name="dictionary">An <see cref="IDictionary{TKey, TValue}"/> to create an array from.</param>
        /// <returns>An array <see cref="KeyValuePair{TKey, TValue}"/>.</returns>
        /// <exception cref="ArgumentNullException"> <paramref name="dictionary"/> is null.</exception>
        public static KeyValuePair<TKey, TValue>[] ToArray<TKey, TValue>(this IDictionary<TKey, TValue> dictionary)
        {
            int length = dictionary.Count;
            // The array is sized from Count before enumerating. This relies on the enumerator
            // yielding exactly Count pairs, which holds while the dictionary is not changed during
            // the call. Pairs are stored in enumeration order.
            KeyValuePair<TKey, TValue>[] array = new KeyValuePair<TKey, TValue>[length];
            int index = 0;

            foreach (var pair in dictionary)
            {
                array[index] = pair;
                index++;
            }

            return array;
        }

        /// <summary>
        /// Creates a <see cref="Dictionary{TKey, TValue}" /> from an <see cref="IDictionary{TKey, TValue}"/>.
        /// </summary>
        /// <typeparam name="TKey">The type of the keys of <paramref name="dictionary"/>.</typeparam>
        /// <typeparam name="TValue">The type of the values of <paramref name="dictionary"/>.</typeparam>
        /// <param name="dictionary">An <see cref="IDictionary{TKey, TValue}"/> to create a <see cref="Dictionary{TKey, TValue}"/> from.</param>
        /// <returns>A new <see cref="Dictionary{TKey, TValue}" /> that contains keys and values.</returns>
        /// <exception cref="ArgumentNullException"> <paramref name="dictionary"/> is null.</exception>
        public static Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(this IDictionary<TKey, TValue> dictionary)
        {
            // The copy uses the default equality comparer for TKey, not the comparer of the
            // source, so lookups in it may match keys differently. Adding or removing entries in
            // either dictionary afterwards does not affect the other.
            return new Dictionary<TKey, TValue>(dictionary);
        }

        /// <summary>
        /// Creates a <see cref="Dictionary{TKey, TValue}" /> from an <see cref="IDictionary{TKey, TValue}"/>
        /// according to specified key selector and element selector functions.
        /// </summary>
        /// <typeparam name="TSourceKey">The type of the keys of <paramref name="dictionary"/>.</typeparam>
        /// <typeparam name="TSourceValue">The type of the values of <paramref name="dictionary"/>.</typeparam>
        /// <typeparam name="TKey">The type of the keys returned by <paramref name="keySelector" />.</typeparam>
        /// <typeparam name="TValue">The type of the values returned by <paramref name="valueSelector" />.</typeparam>
        /// <param name="dictionary">An <see cref="IDictionary{TKey, TValue}"/> to create a <see cref="Dictionary{TKey, TValue}"/> from.</param>
        /// <param name="keySelector">A transformation function to apply to each element to determine the key of the resulting <see cref="KeyValuePair{TKey, TValue}" />.</param>
        /// <param name="valueSelector">A transformation function to apply to each element to determine the value of the resulting <see cref="KeyValuePair{TKey, TValue}" />.</param>
        /// <returns>A new <see cref="Dictionary{TKey, TValue}" /> that contains keys and values.</returns>
        /// <exception cref="ArgumentNullException"> <paramref name="dictionary"/>, <paramref name="keySelector"/> and <paramref name="valueSelector"/>are null.</exception>
        public static Dictionary<TKey, TValue> ToDictionary<TSourceKey, TSourceValue, TKey, TValue>(
            this IDictionary<TSourceKey, TSourceValue> dictionary,
            Func<TSourceKey, TSourceValue, TKey> keySelector,
            Func<TSourceKey, TSourceValue, TValue> valueSelector)
        {
            // One output entry per source entry, so Count is the exact capacity unless Add throws.
            Dictionary<TKey, TValue> resultDictionary = new Dictionary<TKey, TValue>(dictionary.Count);

            foreach (var pair in dictionary)
            {
                TSourceKey sourceKey = pair.Key;
                TSourceValue sourceValue = pair.Value;

                // Arguments are evaluated left to right, so keySelector runs before valueSelector
                // for each entry. Add throws ArgumentException when two entries map to the same
                // key and ArgumentNullException on a null key; the half-built dictionary is then
                // dropped.
                resultDictionary.Add(keySelector(sourceKey, sourceValue), valueSelector(sourceKey, sourceValue));
            }

            return resultDictionary;
        }

        /// <summary>
        /// Creates a <see cref="List{T}" /> from an <see cref="IDictionary{TKey, TValue}"/>.
        /// </summary>
        /// <typeparam name="TKey">The type of the keys of <paramref name="dictionary"/>.</typeparam>
        /// <typeparam name="TValue">The type of the values of <paramref name="dictionary"/>.</typeparam>
        /// <param name="dictionary">An <see cref="IDictionary{TKey, TValue}"/> to create a <see cref="List{T}"/> from.</param>
        /// <returns>A new <see cref="List{T}" /> that contains <see cref="KeyValuePair{TKey, TValue}"/>.</returns>
        /// <exception cref="ArgumentNullException"> <paramref name="dictionary"/> are null.</exception>
        public static List<KeyValuePair<TKey, TValue>> ToList<TKey, TValue>(this IDictionary<TKey, TValue> dictionary)
        {
            // The list is new. Its entries follow the dictionary's enumeration order, and later
            // changes to the dictionary do not alter its membership.
            return new List<KeyValuePair<TKey, TValue>>(dictionary);
        }

        /// <summary>
        /// Tries to get value of an <see cref="IEquatable{T}"/> item from the dictionary.
        /// </summary>
        /// <typeparam name="TKey">The type of the keys of <paramref name="dictionary"/>.</typeparam>
        /// <typeparam name="TValue">The type of <paramref name="value"/>. It must implement the <see cref="IEquatable{T}"/> interface.</typeparam>
        /// <param name="dictionary">The <see cref="IDictionary{TKey, TValue}"/> to execute the query.</param>
        /// <param name="value">The element to retrieve the key of.</param>
        /// <param name="key">
        /// When this method returns, the key of the <paramref name="value"/>, if <paramref name="value"/> is
        /// a <see cref="IEquatable{T}"/> item in the dictionary; otherwise, the default value for the key type.
        /// </param>
        /// <returns>true if value is a <see cref="IEquatable{T}"/> item in the dictionary; otherwise false.</returns>
        /// <exception cref="ArgumentNullException"> <paramref name="dictionary"/> is null.</exception>
        public static bool TryGetKey<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TValue value, out TKey key) where TValue : IEquatable<TValue>
        {
            // Same scan and comparison as GetKey; the first match in enumeration order wins.
            foreach (var pair in dictionary)
            {
                if (EqualityComparer<TValue>.Default.Equals(pair.Value, value))
                {
                    key = pair.Key;
                    return true;
                }
            }

            // An out parameter must be assigned on every return path, so the default is written
            // before reporting failure.
            key = default(TKey);
            return false;
        }

        /// <summary>
        /// Returns every <see cref="KeyValuePair{TKey, TValue}"/> that satisfy a specified condition.
        /// </summary>
        /// <typeparam name="TKey">The type of the keys of <paramref name="dictionary"/>.</typeparam>
        /// <typeparam name="TValue">The type of the values of <paramref name="dictionary"/>.</typeparam>
        /// <param name="dictionary">The <see cref="Dictionary{TKey, TValue}"/> to return elements from.</param>
        /// <param name="predicate">
        /// A function to test each element for a condition.
        /// The first argument of <paramref name="predicate" /> is the key of the element and the second argument is the value of the element.
        /// </param>
        /// <returns>
        /// The <see cref="Dictionary{TKey, TValue}"/> of the specified type of keys and values without the
        /// elements that do not satisfy the condition.
        /// </returns>
        public static Dictionary<TKey, TValue> Where<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, Func<TKey, TValue, bool> predicate)
        {
            // Unlike the LINQ Where, this filters in place. Entries that fail the predicate are
            // removed from the passed dictionary, and that same instance is returned, so every
            // other holder of the reference sees the shorter dictionary. Nothing is deferred: the
            // predicate runs once per entry during this call.
            List<TKey> keysToRemove = new List<TKey>(dictionary.Count);

            foreach (var pair in dictionary)
            {
                // The test is negated, so this keeps what RemoveAll would drop. For example, with
                // {1:a, 2:b, 3:c} and the predicate key > 1, entry 1 is removed and {2:b, 3:c}
                // remains.
                if (!predicate(pair.Key, pair.Value))
                {
                    keysToRemove.Add(pair.Key);
                }
            }

            // Removal only starts after enumeration has finished, for the same reason as in
            // RemoveAll.
            int length = keysToRemove.Count;

            for (int index = 0; index < length; index++)
            {
                dictionary.Remove(keysToRemove[index]);
            }

            return dictionary;
        }
    }
}
