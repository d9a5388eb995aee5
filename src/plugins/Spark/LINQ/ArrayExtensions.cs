using System;
using UnityEngine;

namespace SparkLinq
{
	/// <summary>
	/// Array versions of LINQ-style operators. OrderBy, OrderByDescending, Reverse and Shuffle
	/// change the array passed in and return it. The others leave it unchanged and return a new
	/// array or value. Empty inputs give an empty array or default(T), never null.
	/// </summary>
	public static class ArrayExtensions
	{
		public static bool All<T>(this T[] array, Predicate<T> predicate)
		{
			// An empty array gives true, because no element fails the predicate.
			for (int count = array.Length, i = 0; i < count; i++)
			{
				T item = array[i];

				if (!predicate(item))
				{
					return false;
				}
			}

			return true;
		}

		public static bool Any<T>(this T[] array, Predicate<T> predicate)
		{
			// An empty array gives false. The predicate stops being called at the first match.
			for (int count = array.Length, i = 0; i < count; i++)
			{
				T item = array[i];

				if (predicate(item))
				{
					return true;
				}
			}

			return false;
		}

		public static TResult[] Cast<TResult>(this System.Collections.IList array)
		{
			int count = array.Count;
			TResult[] results = new TResult[count];

			for (int i = 0; i < count; i++)
			{
				// An element of the wrong type throws InvalidCastException here. Elements already
				// written are lost with the exception.
				results[i] = (TResult)array[i];
			}

			return results;
		}

		public static T[] Concat<T>(this T[] first, T[] second)
		{
			int i;
			int firstLength = first.Length;
			int secondLength = second.Length;

			// The result length is the sum of both lengths. first's items come first, followed by
			// second's, each in their own order.
			T[] results = new T[firstLength + secondLength];

			int indexResults = 0;

			for (i = 0; i < firstLength; i++)
			{
				results[indexResults] = first[i];
				indexResults++;
			}

			for (i = 0; i < secondLength; i++)
			{
				results[indexResults] = second[i];
				indexResults++;
			}

			return results;
		}

		public static T[] Copy<T>(this T[] array)
		{
			int count = array.Length;
			T[] copy = new T[count];

			// The copy is shallow. Reference-type elements are shared with the source array.
			Array.Copy(array, copy, count);

			return copy;
		}

		public static TResult[] ConvertAll<TSource, TResult>(this TSource[] array, Converter<TSource, TResult> converter)
		{
			int count = array.Length;
			TResult[] results = new TResult[count];

			for (int i = 0; i < count; i++)
			{
				results[i] = converter(array[i]);
			}

			return results;
		}

		public static int Count<T>(this T[] array, Predicate<T> predicate)
		{
			int count = 0;

			for (int arrayCount = array.Length, i = 0; i < arrayCount; i++)
			{
				if (predicate(array[i]))
				{
					count++;
				}
			}

			return count;
		}

		public static T[] Except<T>(this T[] first, T[] second) where T : IEquatable<T>
		{
			return Except(first, second, (left, right) => System.Collections.Generic.EqualityComparer<T>.Default.Equals(left, right));
		}

		public static T[] Except<T>(this T[] first, T[] second, Func<T, T, bool> comparer)
		{
			T[] results = new T[] { };

			int i, j;

			int firstLength = first.Length;
			int secondLength = second.Length;

			int indexResults = 0;

			// Order and duplicates follow first. Every occurrence in first with no match in second
			// is kept, so [1, 1, 2] minus [2] gives [1, 1].
			for (i = 0; i < firstLength; i++)
			{
				T firstItem = first[i];
				bool found = false;

				for (j = 0; j < secondLength; j++)
				{
					T secondItem = second[j];

					if (comparer(firstItem, secondItem))
					{
						found = true;
						break;
					}
				}

				if (!found)
				{
					Array.Resize(ref results, indexResults + 1);
					results[indexResults] = firstItem;
					indexResults++;
				}
			}

			return results;
		}

		public static bool Exists<T>(this T[] array, Predicate<T> predicate)
		{
			for (int count = array.Length, i = 0; i < count; i++)
			{
				if (predicate(array[i]))
				{
					return true;
				}
			}

			return false;
		}

		public static T Find<T>(this T[] array, Predicate<T> predicate)
		{
			// With no match Array.Find returns default(T) and Array.FindIndex returns -1.
			return Array.Find(array, predicate);
		}

		public static T[] FindAll<T>(this T[] array, Predicate<T> predicate)
		{
			// Array.FindAll returns an empty array, not null, when nothing matches.
			return Array.FindAll(array, predicate);
		}

		public static int FindIndex<T>(this T[] array, Predicate<T> predicate)
		{
			return Array.FindIndex(array, predicate);
		}

		public static T First<T>(this T[] array)
		{
			// An empty array gives default(T), the same value an element equal to the default
			// would give.
			return array.Length > 0 ? array[0] : default(T);
		}

		public static T First<T>(this T[] array, Predicate<T> predicate)
		{
			for (int count = array.Length, i = 0; i < count; i++)
			{
				T item = array[i];

				if (predicate(item))
				{
					return item;
				}
			}

			return default(T);
		}

		/// <summary>
		/// Execute an Action against each item in the array and returns the collection
		/// </summary>
		/// <typeparam name="T">Type of the array items</typeparam>
		/// <param name="array">Array</param>
		/// <param name="action">Action to perform on type T</param>
		/// <returns>Array</returns>
		public static T[] ForEach<T>(this T[] array, Action<T> action)
		{
			for (int count = array.Length, i = 0; i < count; i++)
			{
				action(array[i]);
			}

			// The same array instance is returned, so calls can be chained on it.
			return array;
		}

		public static T[] Intersect<T>(this T[] first, T[] second) where T : IEquatable<T>
		{
			return Intersect(first, second, (left, right) => System.Collections.Generic.EqualityComparer<T>.Default.Equals(left, right));
		}

		public static T[] Intersect<T>(this T[] first, T[] second, Func<T, T, bool> comparer)
		{
			T[] results = new T[] { };

			int firstLength = first.Length;
			int secondLength = second.Length;

			int indexResults = 0;

			for (int i = 0; i < firstLength; i++)
			{
				T firstItem = first[i];

				// The break adds each item of first at most once, however many matches second
				// holds. Repeated items in first are each kept, so [1, 1] with [1] gives [1, 1].
				for (int j = 0; j < secondLength; j++)
				{
					T secondItem = second[j];

					if (comparer(firstItem, secondItem))
					{
						Array.Resize(ref results, indexResults + 1);
						results[indexResults] = firstItem;
						indexResults++;
						break;
					}
				}
			}

			return results;
		}

		public static T Last<T>(this T[] array)
		{
			int count = array.Length;
			return count > 0 ? array[count - 1] : default(T);
		}

		public static T Last<T>(this T[] array, Predicate<T> predicate)
		{
			// The scan runs from the end, so the match closest to the end is returned. With no
			// match the result is default(T).
			for (int i = array.Length - 1; i >= 0; i--)
			{
				T item = array[i];

				if (predicate(item))
				{
					return item;
				}
			}

			return default(T);
		}

		/// <summary>
		/// Retrieve the maximum comparable value from a set of comparable values
		/// 
		/// Example:
		/// maximumVal = ["hi", "hello", "howdy"].Max(x => x.Length);
		/// This will retrieve the maximum length of the items, which is 5.
		/// </summary>
		public static TResult Max<TSource, TResult>(this TSource[] array, Func<TSource, TResult> selector) where TResult : IComparable<TResult>
		{
			int count = array.Length;
			if (count == 0)
			{
				return default(TResult);
			}

			TResult maximumVal = selector(array[0]);

			for (int i = 1; i < count; i++)
			{
				TSource item = array[i];
				TResult currVal = selector(item);

				// The strict greater-than keeps the earliest value on a tie. On an empty array
				// default(TResult) comes back, which a caller cannot tell apart from a real zero
				// or null result.
				if (currVal.CompareTo(maximumVal) > 0)
				{
					maximumVal = currVal;
				}
			}

			return maximumVal;
		}

		/// <summary>
		/// Retrieve the element with the maximum comparable value from a set of comparable values
		/// </summary>
		public static TSource MaxElement<TSource, TResult>(this TSource[] array, Func<TSource, TResult> selector) where TResult : IComparable<TResult>
		{
			int count = array.Length;
			if (count == 0)
			{
				return default(TSource);
			}

			TSource maximumElement = array[0];
			TResult maximumVal = selector(maximumElement);

			for (int i = 1; i < count; i++)
			{
				TSource item = array[i];
				TResult currVal = selector(item);

				// On a tie the first element reached is kept, because a later element with an
				// equal key does not replace it.
				if (currVal.CompareTo(maximumVal) > 0)
				{
					maximumElement = item;
					maximumVal = currVal;
				}
			}

			return maximumElement;
		}

		/// <summary>
		/// Retrieve the minimum comparable value from a set of comparable values
		/// 
		/// Example:
		/// minimumVal = ["hi", "hello", "howdy"].Min(x => x.Length);
		/// This will retrieve the minimum length of the items, which is 2.
		/// </summary>
		public static TResult Min<TSource, TResult>(this TSource[] array, Func<TSource, TResult> selector) where TResult : IComparable<TResult>
		{
			int count = array.Length;
			if (count == 0)
			{
				return default(TResult);
			}

			TResult minimumVal = selector(array[0]);

			for (int i = 1; i < count; i++)
			{
				TSource item = array[i];
				TResult currVal = selector(item);

				if (currVal.CompareTo(minimumVal) < 0)
				{
					minimumVal = currVal;
				}
			}

			return minimumVal;
		}

		/// <summary>
		/// Retrieve the element with the minimum comparable value from a set of comparable values
		/// </summary>
		public static TSource MinElement<TSource, TResult>(this TSource[] array, Func<TSource, TResult> selector) where TResult : IComparable<TResult>
		{
			int count = array.Length;
			if (count == 0)
			{
				return default(TSource);
			}

			TSource minimumElement = array[0];
			TResult minimumVal = selector(minimumElement);

			for (int i = 1; i < count; i++)
			{
				TSource item = array[i];
				TResult currVal = selector(item);

				// The strict less-than keeps the first of several equal minimum elements.
				if (currVal.CompareTo(minimumVal) < 0)
				{
					minimumElement = item;
					minimumVal = currVal;
				}
			}

			return minimumElement;
		}

		public static TResult[] OfType<TResult>(this System.Collections.IList array)
		{
			TResult[] results = new TResult[] { };

			int count = array.Count;
			int resultIndex = 0;

			for (int i = 0; i < count; i++)
			{
				object item = array[i];

				// A null item never passes the is test, so nulls are dropped. Elements of other
				// types are skipped, not rejected.
				if (item is TResult)
				{
					Array.Resize(ref results, resultIndex + 1);
					results[resultIndex] = (TResult)item;
					resultIndex++;
				}
			}

			return results;
		}

		/// <summary>
		/// Orders a comparable array of items
		/// </summary>
		public static T[] OrderAscending<T>(this T[] array) where T : IComparable<T>
		{
			return array.OrderBy(x => x);
		}

		/// <summary>
		/// Orders an array of items given a key selector
		/// </summary>
		/// <typeparam name="TSource">Type of the array items</typeparam>
		/// <typeparam name="TKey">Type of the key by which we are comparing the items</typeparam>
		/// <param name="array">Array</param>
		/// <param name="keySelector">Selector by which we are comparing objects</param>
		/// <returns>Array</returns>
		public static TSource[] OrderBy<TSource, TKey>(this TSource[] array, Func<TSource, TKey> keySelector) where TKey : IComparable<TKey>
		{
			// The sort happens in place. The caller's array is reordered and the same instance is
			// returned, not a copy.
			Array.Sort(array, (left, right) => keySelector(left).CompareTo(keySelector(right)));

			return array;
		}

		/// <summary>
		/// Orders an array of items given a comparer
		/// </summary>
		/// <typeparam name="TSource">Type of the array items</typeparam>
		/// <param name="array">Array</param>
		/// <param name="comparer">Comparer to sort the items in the array</param>
		/// <returns>Array</returns>
		public static TSource[] OrderBy<TSource>(this TSource[] array, System.Collections.Generic.Comparer<TSource> comparer)
		{
			Array.Sort(array, comparer);

			return array;
		}

		/// <summary>
		/// Orders an array of items by a primary key, and if there's a tie, a secondary key to break it.
		/// 
		/// Example:
		/// enemies.OrderBy(x => x.PowerScore, false, x => x.spawnTime, true);
		/// This would sort the enemies by their power score descending, and if there's a tie, their spawn time ascending
		/// </summary>
		/// <typeparam name="TSource">Type of the array items</typeparam>
		/// <typeparam name="TPrimaryKey">Type of the primary key to sort the items by</typeparam>
		/// <typeparam name="TSecondaryKey">Type of the secondary key to sort the items by</typeparam>
		/// <param name="array">Array</param>
		/// <param name="primaryKeySelector">Selector to determine what the primary key should be when sorting items</param>
		/// <param name="primaryKeyAscending">Sorting the primary key ascending or descending</param>
		/// <param name="secondaryKeySelector">Selector to determine what the secondary key should be when sorting items</param>
		/// <param name="secondaryKeyAscending">Sorting the secondary key ascending or descending</param>
		/// <returns>Array</returns>
		public static TSource[] OrderBy<TSource, TPrimaryKey, TSecondaryKey>(this TSource[] array, Func<TSource, TPrimaryKey> primaryKeySelector, bool primaryKeyAscending, Func<TSource, TSecondaryKey> secondaryKeySelector, bool secondaryKeyAscending) where TPrimaryKey : IComparable<TPrimaryKey> where TSecondaryKey : IComparable<TSecondaryKey>
		{
			// Array.Sort is not stable, so items that tie on every key end in no guaranteed order.
			// Each key selector runs again on every comparison and should be cheap and give the
			// same result for the same item.
			Array.Sort(array, (left, right) =>
			{
				int result = primaryKeyAscending ? primaryKeySelector(left).CompareTo(primaryKeySelector(right)) : primaryKeySelector(right).CompareTo(primaryKeySelector(left));

				result =
					result == 0 ?
						secondaryKeyAscending ? secondaryKeySelector(left).CompareTo(secondaryKeySelector(right)) : secondaryKeySelector(right).CompareTo(secondaryKeySelector(left))
					: result;

				return result;
			});

			return array;
		}

		/// <summary>
		/// Orders an array of items by a primary key, a secondary key, then tertiary key to break ties.
		/// 
		/// Example:
		/// enemies.OrderBy(x => x.PowerScore, false, x => x.spawnTime, true, x => x.globalId, false);
		/// This would sort the enemies by their power score descending, if there's a tie, their spawn time ascending, then if there's a tie again, their global ids descending
		/// </summary>
		/// <typeparam name="TSource">Type of the array items</typeparam>
		/// <typeparam name="TPrimaryKey">Type of the primary key to sort the items by</typeparam>
		/// <typeparam name="TSecondaryKey">Type of the secondary key to sort the items by</typeparam>
		/// <typeparam name="TTertiaryKey">Type of the tertiary key to sort the items by</typeparam>
		/// <param name="array">Array</param>
		/// <param name="primaryKeySelector">Selector to determine what the primary key should be when sorting items</param>
		/// <param name="primaryKeyAscending">Sorting the primary key ascending or descending</param>
		/// <param name="secondaryKeySelector">Selector to determine what the secondary key should be when sorting items</param>
		/// <param name="secondaryKeyAscending">Sorting the secondary key ascending or descending</param>
		/// <param name="tertiaryKeySelector">Selector to determine what the tertiary key should be when sorting items</param>
		/// <param name="tertiaryKeyAscending">Sorting the tertiary key ascending or descending</param>
		/// <returns>Array</returns>
		public static TSource[] OrderBy<TSource, TPrimaryKey, TSecondaryKey, TTertiaryKey>(this TSource[] array, Func<TSource, TPrimaryKey> primaryKeySelector, bool primaryKeyAscending, Func<TSource, TSecondaryKey> secondaryKeySelector, bool secondaryKeyAscending, Func<TSource, TTertiaryKey> tertiaryKeySelector, bool tertiaryKeyAscending) where TPrimaryKey : IComparable<TPrimaryKey> where TSecondaryKey : IComparable<TSecondaryKey> where TTertiaryKey : IComparable<TTertiaryKey>
		{
			Array.Sort(array, (left, right) =>
			{
				int result = primaryKeyAscending ? primaryKeySelector(left).CompareTo(primaryKeySelector(right)) : primaryKeySelector(right).CompareTo(primaryKeySelector(left));

				result =
					result == 0 ?
						secondaryKeyAscending ? secondaryKeySelector(left).CompareTo(secondaryKeySelector(right)) : secondaryKeySelector(right).CompareTo(secondaryKeySelector(left))
					: result;

				result =
					result == 0 ?
						tertiaryKeyAscending ? tertiaryKeySelector(left).CompareTo(tertiaryKeySelector(right)) : tertiaryKeySelector(right).CompareTo(tertiaryKeySelector(left))
					: result;

				return result;
			});

			return array;
		}

		/// <summary>
		/// Orders an array of items given a key selector
		/// </summary>
		/// <typeparam name="TSource">Type of the array items</typeparam>
		/// <typeparam name="TKey">Type of the key by which we are comparing the items</typeparam>
		/// <param name="array">Array</param>
		/// <param name="keySelector">Selector by which we are comparing objects</param>
		/// <returns>Array</returns>
		public static TSource[] OrderByDescending<TSource, TKey>(this TSource[] array, Func<TSource, TKey> keySelector) where TKey : IComparable<TKey>
		{
			// Descending order swaps the operands rather than negating the result. CompareTo may
			// return int.MinValue, and negating that overflows.
			Array.Sort(array, (left, right) => keySelector(right).CompareTo(keySelector(left)));

			return array;
		}

		/// <summary>
		/// Orders a comparable array of items
		/// </summary>
		public static T[] OrderDescending<T>(this T[] array) where T : IComparable<T>
		{
			return array.OrderByDescending(x => x);
		}

		/// <summary>
		/// Picks a random item from the array
		/// </summary>
		/// <param name="array">Array</param>
		/// <returns>Random element from the array</returns>
		public static T PickRandom<T>(this T[] array)
		{
			int count = array.Length;
			// The int overload of Random.Range excludes the maximum, so the index lies in [0,
			// count - 1].
			return count > 0 ? array[UnityEngine.Random.Range(0, count)] : default(T);
		}

		/// <summary>
		/// Picks a random item based on their weight.
		/// </summary>
		/// <param name="array">Array</param>
		/// <param name="weightSelector">Weight selector</param>
		/// <returns>Random element from the array weighted by weightSelector</returns>
		public static T PickWeightedRandom<T>(this T[] array, Func<T, float> weightSelector)
		{
			int count = array.Length;
			if (count > 0)
			{
				int i;
				float totalWeight = 0f;

				for (i = 0; i < count; i++)
				{
					totalWeight += weightSelector(array[i]);
				}

				// Each item owns the slice [running sum before it, running sum after it). With
				// weights 1, 3 and 1 the total is 5, and a key of 2.5 falls in [1, 4), so the
				// second item is picked.
				float key = UnityEngine.Random.Range(0f, totalWeight);

				float value = 0;

				for (i = 0; i < count; i++)
				{
					T item = array[i];

					value += weightSelector(item);

					if (key < value)
					{
						return item;
					}
				}

				// Random.Range with float arguments can return totalWeight itself, and float
				// rounding can leave the running sum just short of the total, so the loop can end
				// without a pick; the last item is the fallback. If every weight is 0 the key is
				// 0, no item satisfies key < value, and the last item is always returned.
				return array[count - 1];
			}

			return default(T);
		}

		/// <summary>
		/// Returns the array with the order of the values reversed.
		/// </summary>
		public static T[] Reverse<T>(this T[] array)
		{
			// Array.Reverse works in place, so the caller's array is reversed as well.
			Array.Reverse(array);
			return array;
		}

		public static TResult[] Select<TSource, TResult>(this TSource[] source, Func<TSource, TResult> selector)
		{
			int count = source.Length;
			TResult[] results = new TResult[count];

			for (int i = 0; i < count; i++)
			{
				results[i] = selector(source[i]);
			}

			return results;
		}

		public static TResult[] Select<TSource, TResult>(this TSource[] source, Func<TSource, int, TResult> selector)
		{
			int count = source.Length;
			TResult[] results = new TResult[count];

			for (int i = 0; i < count; i++)
			{
				// The selector receives each element with its zero-based index.
				results[i] = selector(source[i], i);
			}

			return results;
		}

		/// <summary>
		/// Shuffles the order of an array of items.
		/// </summary>
		public static T[] Shuffle<T>(this T[] array)
		{
			int n = array.Length;

			while (n > 1)
			{
				// Decrementing first makes n the last index of the part not yet shuffled. Items
				// after n are final.
				n--;

				// The int overload of Random.Range excludes its maximum, so k lies in [0, n].
				// Including n lets an element stay where it is, which an unbiased Fisher-Yates
				// shuffle needs. With 3 items the passes swap index 2 with a pick from 0..2, then
				// index 1 with a pick from 0..1.
				int k = UnityEngine.Random.Range(0, n + 1);

				T temp = array[k];
				array[k] = array[n];
				array[n] = temp;
			}

			return array;
		}

		public static int Sum<T>(this T[] array, Func<T, int> selector)
		{
			int sum = 0;

			for (int count = array.Length, i = 0; i < count; i++)
			{
				// In an unchecked context the int sum wraps on overflow. The long overload gives
				// more range for large totals.
				sum += selector(array[i]);
			}

			return sum;
		}

		public static long Sum<T>(this T[] array, Func<T, long> selector)
		{
			long sum = 0;

			for (int count = array.Length, i = 0; i < count; i++)
			{
				sum += selector(array[i]);
			}

			return sum;
		}

		public static float Sum<T>(this T[] array, Func<T, float> selector)
		{
			float sum = 0;

			for (int count = array.Length, i = 0; i < count; i++)
			{
				sum += selector(array[i]);
			}

			return sum;
		}

		public static double Sum<T>(this T[] array, Func<T, double> selector)
		{
			double sum = 0;

			for (int count = array.Length, i = 0; i < count; i++)
			{
				sum += selector(array[i]);
			}

			return sum;
		}

		public static decimal Sum<T>(this T[] array, Func<T, decimal> selector)
		{
			decimal sum = 0;

			for (int count = array.Length, i = 0; i < count; i++)
			{
				// Decimal addition throws OverflowException rather than wrapping.
				sum += selector(array[i]);
			}

			return sum;
		}

		public static T[] ToArray<T>(this T[] array)
		{
			int count = array.Length;
			T[] results = new T[count];

			Array.Copy(array, results, count);

			return results;
		}

		public static System.Collections.Generic.Dictionary<TKey, TValue> ToDictionary<TSource, TKey, TValue>(this TSource[] array, Func<TSource, TKey> keySelector, Func<TSource, TValue> valueSelector)
		{
			int count = array.Length;
			System.Collections.Generic.Dictionary<TKey, TValue> results = new System.Collections.Generic.Dictionary<TKey, TValue>(count);

			for (int i = 0; i < count; i++)
			{
				TSource item = array[i];

				// Dictionary.Add throws ArgumentException when a key repeats and
				// ArgumentNullException when a key is null, so every selected key must be unique
				// and non-null.
				results.Add(keySelector(item), valueSelector(item));
			}

			return results;
		}

		public static System.Collections.Generic.List<T> ToList<T>(this T[] array)
		{
			return new System.Collections.Generic.List<T>(array);
		}

		public static T[] Union<T>(this T[] first, T[] second) where T : IEquatable<T>
		{
			return Union(first, second, (left, right) => System.Collections.Generic.EqualityComparer<T>.Default.Equals(left, right));
		}

		public static T[] Union<T>(this T[] first, T[] second, Func<T, T, bool> comparer)
		{
			// Starting from a copy keeps first's items at the front in their original order. New
			// items are appended from index firstLength.
			T[] results = first.ToArray();

			int i, j;

			int firstLength = first.Length;
			int secondLength = second.Length;

			int resultIndex = firstLength;

			// Only first is checked for matches, so an item that appears twice in second and not
			// in first is added twice. Duplicates already in first are kept. For example, [1, 2]
			// with [2, 3, 3] gives [1, 2, 3, 3].
			for (i = 0; i < secondLength; i++)
			{
				T secondItem = second[i];
				bool found = false;

				for (j = 0; j < firstLength; j++)
				{
					T firstItem = first[j];

					if (comparer(firstItem, secondItem))
					{
						found = true;
						break;
					}
				}

				if (!found)
				{
					Array.Resize(ref results, resultIndex + 1);
					results[resultIndex] = secondItem;
					resultIndex++;
				}
			}

			return results;
		}

		public static T[] Where<T>(this T[] array, Predicate<T> predicate)
		{
			T[] results = new T[] { };

			int count = array.Length;
			int resultIndex = 0;

			for (int i = 0; i < count; i++)
			{
				T item = array[i];

				// Matches keep their source order. If nothing matches, the empty array from the
				// start is returned.
				if (predicate(item))
				{
					Array.Resize(ref results, resultIndex + 1);
					results[resultIndex] = item;
					resultIndex++;
				}
			}

			return results;
		}
	}
}
