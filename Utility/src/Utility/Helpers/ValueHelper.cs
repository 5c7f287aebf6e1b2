/*
 * Null-safe accessors, membership tests, type-checking callbacks, DateTime and TimeSpan
 * truncation, a cached reflection-based TryParse and a fixed map from SqlDbType to CLR type. The
 * ValueOf, ValueOrNull and IsAssigned family run a selector only when the object is not null, so
 * member chains need no guards. TryParse<T> looks up a static TryParse(string, out T) on T once
 * per closed type through the nested generic cache, then reuses the bound delegate. ToClrType
 * reads the static map and throws for members it does not list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Utility.Helpers
{
	public static class ValueHelper
	{
		[DebuggerStepThrough]
		public static TValue ValueOf<TObject, TValue>(this TObject @object, Func<TObject, TValue> valueFunc)
		{
			return @object.ValueOf(valueFunc, default(TValue));
		}

		[DebuggerStepThrough]
		public static TValue ValueOf<TObject, TValue>(this TObject @object, Func<TObject, TValue> valueFunc, TValue defaultValue)
		{
			// For a non-nullable value-type TObject this check is always false, so the selector
			// always runs.
			if (@object == null) return defaultValue;
			return valueFunc(@object);
		}

		[DebuggerStepThrough]
		public static TValue? ValueOrNull<TObject, TValue>(this TObject @object, Func<TObject, TValue> valueFunc) where TValue : struct
		{
			if (@object == null) return null;
			return valueFunc(@object);
		}

		[DebuggerStepThrough]
		public static T? AsNullable<T>(this T @object) where T : struct
		{
			return new Nullable<T>(@object);
		}

		/// <summary>
		/// Return the <paramref name="item"/> as a list
		/// </summary>
		public static List<T> AsList<T>(this T item)
		{
			return new List<T> { item };
		}

		/// <summary>
		/// Return the <paramref name="item"/> as an array
		/// </summary>
		public static T[] AsArray<T>(this T item)
		{
			return new[] { item };
		}

		public static bool IsSame(this WeakReference ref1, WeakReference ref2)
		{
			// Covers both arguments being null or being the same instance.
			if (ref1 == ref2) return true;
			if (ref1 == null || ref2 == null) return false;
			// Targets are compared by reference. Two references whose targets have both been
			// collected read null and so compare equal.
			return ref1.Target == ref2.Target;
		}

		public static bool In<T>(this T instance, params T[] args)
		{
			// The static Equals handles a null instance or argument and compares value types by
			// value.
			return args.IsAny(x => Equals(x, instance));
		}

		public static bool IsIn<T>(this T item, IEnumerable<T> collection)
		{
			if (collection.IsNone()) return false;
			return collection.Contains(item);
		}

		public static bool InList<T>(this T element, params T[] args)
		{
			foreach (var arg in args)
			{
				// A null element matches a null argument; otherwise the element's own Equals
				// decides.
				if (element == null && arg == null) return true;
				if (element != null && element.Equals(arg)) return true;
			}
			return false;
		}

		/// <summary>
		/// Execute the delegate if the Nullable&lt;T&gt; <paramref name="instance"/> is assigned
		/// </summary>
		[DebuggerStepThrough]
		public static void IfAssigned<T>(this T? instance, Action<T> action) where T : struct
		{
			if (!instance.HasValue) return;
			action(instance.Value);
		}

		/// <summary>
		/// Execute the delegate if the reference '<paramref name="instance"/>' is assigned.
		/// </summary>
		[DebuggerStepThrough]
		public static void IfAssigned<T>(this T instance, Action<T> action)
		{
			if (instance == null) return;
			action(instance);
		}

		/// <summary>
		/// Return the result of the delegate if the property is assigned
		/// </summary>
		[DebuggerStepThrough]
		public static bool IsAssigned<TObject, TValue>(this TObject @object, Func<TObject, TValue> valueFunc)
		{
			if (@object == null) return false;
			// For a non-nullable value-type TValue this is always true once the object exists. For
			// a Nullable TValue it is false when there is no value.
			return valueFunc(@object) != null;
		}

		/// <summary>
		/// Execute the delegate if the instance is A<typeparamref name="T"/>
		/// </summary>
		[DebuggerStepThrough]
		public static bool IfIs<T>(this object instance, Action<T> action)
		{
			// is T is false for null, so a null instance returns false without calling the action.
			if (!(instance is T)) return false;
			action((T)instance);
			return true;
		}

		/// <summary>
		/// Return the result of the delegate if the instance is A<typeparamref name="T"/>. Otherwise the default of <typeparamref name="TResult"/> is returned
		/// </summary>
		[DebuggerStepThrough]
		public static TResult ValueIfIs<T, TResult>(this object instance, Func<T, TResult> func)
		{
			if (!(instance is T)) return default(TResult);
			return func((T)instance);
		}

		/// <summary>
		/// Check whether the <paramref name="dateTime"/> does not equal <see cref="DateTime.MinValue"/> or <see cref="DateTime.MaxValue"/> (which indicate unset)
		/// </summary>
		[DebuggerStepThrough]
		public static bool HasValue(this DateTime dateTime)
		{
			return dateTime != DateTime.MinValue && dateTime != DateTime.MaxValue;
		}

		/// <summary>
		/// Check whether the <paramref name="dateTime"/> does not equal <see cref="DateTime.MinValue"/> or <see cref="DateTime.MaxValue"/> (which indicate unset)
		/// </summary>
		[DebuggerStepThrough]
		public static bool HasValue(this DateTime? dateTime)
		{
			return dateTime.HasValue && dateTime.Value.HasValue();
		}

		[DebuggerStepThrough]
		public static DateTime RoundToMinute(this DateTime dateTime)
		{
			// This truncates rather than rounds: 10:45:59.900 becomes 10:45:00. The new DateTime
			// would be Unspecified, so the original Kind is reapplied.
			return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0).SpecifyKind(dateTime.Kind);
		}

		[DebuggerStepThrough]
		public static DateTime RoundToHour(this DateTime dateTime)
		{
			// 10:45 becomes 10:00, and the original Kind is kept.
			return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, 0, 0).SpecifyKind(dateTime.Kind);
		}

		/// <summary>
		/// Check if the <paramref name="dateTime"/> is between the start (inclusive) and end (exclusive)
		/// </summary>
        [DebuggerStepThrough]
        public static bool IsBetween(this DateTime dateTime, DateTime start, DateTime end)
        {
            // The range is half-open, so adjacent ranges such as [9,10) and [10,11) never both
            // contain 10:00.
            return dateTime >= start && dateTime < end;
        }

		[DebuggerStepThrough]
		public static TimeSpan RoundToSeconds(this TimeSpan time)
		{
			// Milliseconds are dropped toward zero: 1.5s gives 1s, and -1.5s gives -1s.
			return new TimeSpan(time.Days, time.Hours, time.Minutes, time.Seconds);
		}

		[DebuggerStepThrough]
		public static DateTime SpecifyKind(this DateTime dateTime, DateTimeKind kind)
		{
			return DateTime.SpecifyKind(dateTime, kind);
		}

		internal static class Cache<T>
	    {
	        /// <summary>
	        /// The signature matches TryParse(string, out T), so the reflected method can be bound
	        /// directly as a delegate.
	        /// </summary>
	        private delegate bool TryPattern(string s, out T value);
            private static readonly TryPattern func;

	        /// <summary>
	        /// The static constructor runs once per closed T, so the reflection lookup happens only
	        /// on the first use of each type.
	        /// </summary>
	        static Cache()
	        {
                // Only a public TryParse with exactly the (string, out T) signature is found.
                MethodInfo tryParse = typeof(T).GetMethod("TryParse", new Type[]{typeof(string), typeof(T).MakeByRefType()});
                if (tryParse == null)
                {
                    // String has no such method, so the text itself is returned and parsing always
                    // succeeds.
                    if (typeof(T) == typeof(string)) // System.String has no TryParse() - hack:
                    {
                        func = delegate(string x, out T result)
                        {
                            result = (T)(object)x;
                            return true;
                        };
                    }
                    else // for all others, report failure
                    {
                        // Types without a matching TryParse always report failure with a default
                        // value.
                        func = delegate(string x, out T result)
                        {
                            result = default(T);
                            return false;
                        };
                    }
                }
                else
                    func = (TryPattern)Delegate.CreateDelegate(typeof(TryPattern), tryParse);
	        }

	        public static bool TryParse(string s, out T value)
	        {
	            return func(s, out value);
	        }
	    }

		public static bool TryParse<T>(this string s, out T value)
		{
            return Cache<T>.TryParse(s, out value);
		}



		public static T NotNullArgument<T>(this T argument, string message = null) where T : class
		{
			// The single-string constructor of ArgumentNullException takes a parameter name, so
			// the message, or the type name when none is given, is reported as that name.
			if (argument == null) throw new ArgumentNullException(message ?? typeof(T).Name);
			return argument;
		}

		public static void Swap<T>(ref T left, ref T right)
		{
			// A temporary holds one value while the other moves across, so the two variables end
			// up exchanged.
			T oldLeft = right;
			right = left;
			left = oldLeft;
		}

		/// <summary>
		/// Return the name of the property referenced by the expression: GetPropertyName(() => model.Prop)
		/// </summary>
		public static string GetPropertyName<T>(this Expression<Func<T>> property)
		{
			LambdaExpression lambda = property;
			// A conversion node wraps the member when the property type differs from T, for
			// example an int property in Expression<Func<object>>, so its operand is unwrapped. A
			// body that is not a member access makes the cast throw.
			MemberExpression memberExpression = lambda.Body is UnaryExpression 
				? (MemberExpression)((UnaryExpression)lambda.Body).Operand 
				: (MemberExpression)lambda.Body;

			return memberExpression.Member.Name;
		}


        /// <summary>
        /// Several database types collapse to one CLR type: all the text types map to string, and
        /// Date and DateTime2 map to DateTime while Time maps to TimeSpan. Structured, used for table-valued parameters,
        /// maps to DataTable.
        /// </summary>
        private static readonly Dictionary<SqlDbType, Type> SqlDbTypeToType = new Dictionary<SqlDbType, Type>
            {
                { SqlDbType.BigInt, typeof(long) }, 
                { SqlDbType.Binary, typeof(byte[]) }, 
                { SqlDbType.Image, typeof(byte[]) }, 
                { SqlDbType.Timestamp, typeof(byte[]) }, 
                { SqlDbType.VarBinary, typeof(byte[]) },
                
                { SqlDbType.Bit, typeof(bool) }, 
                
                { SqlDbType.Char, typeof(string) }, 
                { SqlDbType.NChar, typeof(string) }, 
                { SqlDbType.NText, typeof(string) }, 
                { SqlDbType.NVarChar, typeof(string) }, 
                { SqlDbType.Text, typeof(string) }, 
                { SqlDbType.VarChar, typeof(string) }, 
                { SqlDbType.Xml, typeof(string) }, 
                
                { SqlDbType.DateTime, typeof(DateTime) }, 
                { SqlDbType.SmallDateTime, typeof(DateTime) }, 
                { SqlDbType.Date, typeof(DateTime) }, 
                { SqlDbType.Time, typeof(TimeSpan) }, 
                { SqlDbType.DateTime2, typeof(DateTime) }, 
                
                { SqlDbType.Decimal, typeof(decimal) }, 
                { SqlDbType.Money, typeof(decimal) }, 
                { SqlDbType.SmallMoney, typeof(decimal) }, 
                
                { SqlDbType.Float, typeof(double) }, 
                
                { SqlDbType.Int, typeof(int) }, 
                
                { SqlDbType.Real, typeof(float) }, 
                
                { SqlDbType.UniqueIdentifier, typeof(Guid) }, 
                
                { SqlDbType.SmallInt, typeof(short) }, 
                
                { SqlDbType.TinyInt, typeof(byte) }, 
                
                { SqlDbType.Variant, typeof(object) }, 
                { SqlDbType.Udt, typeof(object) }, 

                { SqlDbType.Structured, typeof(DataTable) },

                { SqlDbType.DateTimeOffset, typeof(DateTimeOffset) },
            };
		public static Type ToClrType(this SqlDbType sqlDbType)
		{
			Type type;
			if (SqlDbTypeToType.TryGetValue(sqlDbType, out type)) return type;
			// Any SqlDbType not in the map throws rather than guessing a type.
			throw new ArgumentOutOfRangeException("sqlDbType", sqlDbType, "Cannot map the SqlDbType to Type");
		}
	}
}
