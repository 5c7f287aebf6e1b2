/*
 * Extension methods over sequences and dictionaries. Wherever the code checks for it, a null
 * source is treated as empty, so callers can chain queries without null guards. The IsAny
 * overloads are the base that IsNone, ForEach and the Max/Min OrDefault and OrNull helpers build
 * on, so an empty or null input gives a default instead of the exception Max and Min throw. The
 * three BatchBy overloads all funnel into the function-based one, which materializes the remainder
 * after each batch. The two Traverse overloads call each other recursively to flatten a tree into
 * one sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Utility.Helpers
{
	[Obfuscation(Exclude = true)]
	public static class LinqHelper
	{
		public static bool HasDuplicates<T>(this IEnumerable<T> source)
		{
			// Fewer distinct items than total items means at least one repeat: {1,2,2} gives 2 <
			// 3, so the result is true. The source is enumerated twice, and a null source throws
			// here, unlike IsAny.
			return source.Distinct().Count() < source.Count();
		}

		public static IEnumerable<T> GetDuplicates<T>(this IEnumerable<T> source)
		{
			// Equal items are grouped, and each key whose group has more than one member is kept,
			// so every repeated value appears once: {a,b,a,a} yields {a}.
			return from i in source
					   group i by i
						   into g where g.Count() > 1
						   select g.Key;
		}

		public static IEnumerable<T> Exclude<T>(this IEnumerable<T> source, params T[] excludeValues)
		{
			// Except is set-based, so repeats in the source are dropped as well: {1,1,2,3}
			// excluding 3 yields {1,2}.
			return source.Except(excludeValues);
		}

		public static IEnumerable<T> WhereNot<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			return source.Where(i => !predicate(i));
		}

		public static bool IsNone<TSource>(this IEnumerable<TSource> source)
		{
			return !source.IsAny();
		}

		[DebuggerStepThrough]
		public static bool IsAny<TSource>(this IEnumerable<TSource> source)
		{
			// A null source counts as empty rather than throwing; IsNone and the OrDefault helpers
			// rely on this.
			if (source == null) return false;
			return source.Any();
		}

		public static bool IsAny<TTarget>(this IEnumerable source)
		{
			if (source == null) return false;
			// Only items of type TTarget count, so a non-empty sequence holding none of that type
			// returns false.
			return source.OfType<TTarget>().Any();
		}

		public static bool IsAny(this IEnumerable source)
		{
			if (source == null) return false;
			return source.Cast<object>().Any();
		}
		public static string Join<T>(this IEnumerable<T> values, string separator)
		{
			// A null sequence gives an empty string rather than an exception.
			if (values == null) return string.Empty;
			return string.Join(separator, values);
		}

		public static bool IsNone<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
		{
			return !source.IsAny(predicate);
		}

		public static bool IsNone(this IEnumerable source)
		{
			return !source.IsAny();
		}

		public static bool IsAny<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
		{
			if (source == null) return false;
			return source.Any(predicate);
		}

		public static bool IsAny<TSource>(this IEnumerable<TSource> source, TSource matchValue) where TSource : class
		{
			if (source == null) return false;
			// TSource is only constrained to class, so == here is reference identity, even when
			// the type overloads == or Equals.
			return source.Any(s => s == matchValue);
		}

		public static ParallelQuery<TSource> AsParallel<TSource>(this IEnumerable<TSource> source, CancellationToken cancellationToken)
		{
			// The token cancels the whole parallel query when it is signalled.
			return source.AsParallel().WithCancellation(cancellationToken);
		}

		public static TResult MaxOrDefault<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector, TResult defaultValue)
		{
			// Max throws on an empty sequence of non-nullable values, so the empty or null case is
			// answered before it is called.
			if (source.IsNone()) return defaultValue;
			return source.Max(selector);
		}

		public static TResult MaxOrDefault<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector)
		{
			return source.MaxOrDefault(selector, default(TResult));
		}

		public static TResult? MaxOrNull<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector)
			where TResult : struct
		{
			// A null result, rather than zero, lets callers tell "no items" apart from a real
			// maximum of zero.
			if (source.IsNone()) return null;
			return source.Max(selector);
		}

		public static double? MaxOrNull(this IEnumerable<double> source)
		{
			if (source.IsNone()) return null;
			return source.Max();
		}

		public static TResult MinOrDefault<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector, TResult defaultValue)
		{
			if (source.IsNone()) return defaultValue;
			return source.Min(selector);
		}

		public static TResult MinOrDefault<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector)
		{
			return source.MinOrDefault(selector, default(TResult));
		}

		public static double? MinOrNull(this IEnumerable<double> source)
		{
			if (source.IsNone()) return null;
			return source.Min();
		}

		public static IEnumerable<TSource> WhereAssigned<TSource>(this IEnumerable<TSource> source)
		{
			// Equals(item, null) filters both null references and empty nullables; for
			// non-nullable value types nothing is removed.
			return source.Where(item => !Equals(item, null));
		}

		public static IEnumerable<T> WhereAssigned<T>(this IEnumerable<T?> source) where T : struct
		{
			return source.Where(item => item.HasValue).Select(item => item.Value);
		}

		public static IEnumerable<TSource> EmptyIfNull<TSource>(this IEnumerable<TSource> source)
		{
			return source ?? new TSource[0];
		}

		public static IEnumerable<TSource> DistinctBy<TSource, TValue>(this IEnumerable<TSource> source, Func<TSource, TValue> distinctBy)
		{
			// GroupBy keeps first-seen order, so the earliest item with each key wins: for
			// (a,1),(b,1),(c,2) keyed on the number, the result is a and c.
			return from grp in source.GroupBy(distinctBy)
				   select grp.First();
		}

		public static TValue ItemWithKeyOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key)
		{
			if (source == null) return default(TValue);
			TValue result;
			if (!source.TryGetValue(key, out result)) return default(TValue);
			return result;
		}

		public static TValue? ItemWithKeyOrNull<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key)
			where TValue : struct
		{
			if (source == null) return null;
			TValue result;
			if (!source.TryGetValue(key, out result)) return null;
			return result;
		}

		/// <summary>
		/// If the value is found for the <paramref name="key"/>, then the delegate.  
		/// Returns the result of the attempt
		/// </summary>
		public static bool ForItemWithKey<TKey, TValue>(this IDictionary<TKey, TValue> source, TKey key, Action<TValue> action)
		{
			TValue value;
			if (source == null || !source.TryGetValue(key, out value)) return false;
			// A key mapped to null is handled like a missing key, so the action never receives
			// null.
			if (value == null) return false;
			action(value);
			return true;
		}

		/// <summary>
		/// Recursively iterate over an object's descendants by invoking <paramref name="getChildren"/> on each level
		/// </summary>
		public static IEnumerable<T> Traverse<T>(this T root, Func<T, IEnumerable<T>> getChildren)
		{
			// Yields the root and then every descendant, with Union dropping repeats, so a node
			// reachable by two paths appears once. The child sequence is expanded eagerly and
			// there is no visited set, so the children graph must be acyclic.
			return root.AsArray().Union(getChildren(root).Traverse(getChildren));
		}

		/// <summary>
		/// Recursively iterate over objects while invoking <paramref name="getChildren"/> on each iteration
		/// </summary>
		public static IEnumerable<T> Traverse<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> getChildren)
		{
			List<T> results = new List<T>(1);
			// A null child sequence, such as a leaf whose getChildren returns null, yields an
			// empty list, which ends the recursion.
			if (source == null) return results;
			foreach (var sourceItem in source)
			{
				results.AddRange(sourceItem.Traverse(getChildren));
			}
			return results;
		}

		public static HashSet<T> ToHashSet<T>(this IEnumerable<T> source)
		{
			// Throws on a null source; duplicates collapse under the default comparer.
			return new HashSet<T>(source);
		}

		/// <summary>
		/// Execute the delegate for every item in the collection, if the collection is not assigned, or is empty, or the delegate is not assigned.
		/// Nothing is executed.
		/// </summary>
		public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
		{
			// The IsNone check enumerates the source once before the loop walks it again.
			if (source.IsNone() || action == null) return;
			foreach (var item in source)
			{
				action(item);
			}
		}

		public static SortedList<TKey, TValue> ToSortedList<TKey, TValue>(this IEnumerable<TValue> source, Func<TValue, TKey> keySelector)
		{
			if (source == null) return null;
			// ToDictionary throws when two items produce the same key, so keys must be unique.
			var sortedList = new SortedList<TKey, TValue>(source.ToDictionary(keySelector));
			return sortedList;
		}

		public static int IndexOf<T>(this IEnumerable<T> source, T value, EqualityComparer<T> comparer = null)
		{
			comparer = comparer ?? EqualityComparer<T>.Default;
			// Uses the default comparer when none is given; it stops at the first match.
			return source.IndexOf(item => comparer.Equals(item, value));
		}

		public static int IndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			int index = 0;
			foreach (var item in source)
			{
				if (predicate(item)) return index;
				index++;
			}

			// -1 means no item matched, including for an empty source.
			return -1;
		}

		public static IEnumerable<T> TakeLast<T>(this IEnumerable<T> coll, int N)
		{
			// Reverse buffers the whole sequence; an N larger than the count returns every item,
			// and an N of zero or less returns none.
			return coll.Reverse().Take(N).Reverse();
		}

		/// <summary>
		/// Process a batch of items up to <paramref name="batchSize"/> until source is empty
		/// </summary>
		[DebuggerStepThrough]
		public static void BatchBy<T>(this IEnumerable<T> source, int batchSize, Action<IEnumerable<T>, int> action)
		{
			// The adapter returns null, which the core overload skips when aggregating.
			source.BatchBy<T, object>(batchSize, (batch, idx) =>
			{
				action(batch, idx);
				return null;
			});
		}

		/// <summary>
		/// Process a batch of items up to <paramref name="batchSize"/> until source is empty
		/// </summary>
		[DebuggerStepThrough]
		public static void BatchBy<T>(this IEnumerable<T> source, int batchSize, Action<IEnumerable<T>> action)
		{
			source.BatchBy(batchSize, (batch, idx) => action(batch));
		}

		/// <summary>
		/// Process a batch of items up to <paramref name="batchSize"/> until source is empty.  
		/// Returns the aggregation of the results of the delegate
		/// </summary>
		[DebuggerStepThrough]
		public static IEnumerable<T1> BatchBy<T, T1>(this IEnumerable<T> source, int batchSize, Func<IEnumerable<T>, int, IEnumerable<T1>> function)
		{
			int total = 0;
			var t2List = new List<T1>();

			// batchSize must be positive: with zero or less, Skip removes nothing and the loop
			// never ends.
			while (source.IsAny())
			{
				IEnumerable<T> batch = source.Take(batchSize);
				// The remainder is copied with ToList, so later passes do not stack another
				// deferred Skip over the original source. batch still refers to the previous
				// sequence.
				source = source.Skip(batchSize).ToList();

				// total is the running count of items handed out so far, not a batch number. With
				// 25 items and batchSize 10, the calls receive 10, 20 and 25.
				total += batch.Count();
				var t1 = function(batch, total);
				// A null result from the function adds nothing to the aggregate.
				if (t1 != null) t2List.AddRange(t1);
			}

			return t2List;
		}
	}
}
