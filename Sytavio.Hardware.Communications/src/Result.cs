/*
 * A value that pairs a ResultType with a message. Equality, hashing and ordering all look only at
 * ResultType and ignore the message. Implicit conversions let a Result be used directly as a
 * ResultType, as a bool that is true only for Ok, or as its formatted string.
 */
using System;
using System.Globalization;

namespace Sytavio.Hardware.Communications
{
	/// <summary>
	/// contains a result and a message
	/// </summary>
	public struct Result : IEquatable<Result>, IEquatable<bool>,
		IEquatable<ResultType>, IComparable,
		IComparable<bool>, IComparable<ResultType>
	{
		private readonly ResultType resultType;
		private readonly string message;

		/// <param name="resultType">The result type. Use the <see cref="ResultType">ResultType</see> implicit conversion operator.</param>
		public Result(ResultType resultType) : this(resultType, resultType.ToString()) { }
		
        /// <param name="resultType">The result type. Use the <see cref="ResultType">ResultType</see> implicit conversion operator.</param>
		/// <param name="msg">A message. This message can be used by an implementation to introduce more information about why there was a certain result.</param>
		public Result(ResultType resultType, string msg)
		{
			this.resultType = resultType;
			this.message = msg;
		}

		/// <param name="result">The instance that should be used to construct this new instance.</param>
		public Result(Result result)
		{
			this.resultType = result.ResultType;
			this.message = result.Message;
		}

		/// <summary>
		/// The result of the operation.
		/// </summary>
		public ResultType ResultType { get { return this.resultType; } }
		
        /// <summary>
		/// Optional message to get more information about the operation's result.
		/// </summary>
		public string Message { get { return this.message; } }

		/// <summary>
		/// Checks if the <see cref="ResultType">result type</see> is equal to <see cref="Sytavio.Hardware.Communications.ResultType.Ok">Ok</see>.
		/// </summary>
		public bool Ok { get { return this.resultType == ResultType.Ok; } }

		/// <summary>
		/// Accepts a Result, a bool or a ResultType. A bool is compared with Ok, and the other two
		/// are compared by ResultType. Anything else, including null, is unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			if (obj is Result) return this == (Result)obj;
			if (obj is bool) return (bool)this == (bool)obj;
			return obj is ResultType && (ResultType)this == (ResultType)obj;
		}

		/// <summary>
		/// Hashes only the ResultType, matching the equality operators, so two results with
		/// different messages hash alike.
		/// </summary>
		public override int GetHashCode() { return this.resultType.GetHashCode(); }
		public bool Equals(Result other) { return this == other; }
		public bool Equals(bool other) { return (bool)this == other; }
		public bool Equals(ResultType other) { return (ResultType)this == other; }
		/// <summary>
		/// A result built without a message carries the type's name as its message and prints just
		/// that, such as Ok. Otherwise the type and message are joined, so Ok with "done" prints
		/// "Ok - done".
		/// </summary>
		public override string ToString()
		{
			if (string.Equals(this.ResultType.ToString(), this.Message, StringComparison.Ordinal)) return this.Message;
			return String.Format(CultureInfo.InvariantCulture,"{0} - {1}", this.ResultType, this.Message);
		}

		/// <summary>
		/// Null and unsupported types return 1, so they sort before this value. A bool is compared
		/// against Ok, with false below true.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (obj == null) return 1;
			if (obj is Result) return CompareTo((Result)obj);
			if (obj is ResultType) return CompareTo((ResultType)obj);
			if (obj is bool) return CompareTo((bool)obj);
			return 1;
		}

		public int CompareTo(Result other) { return CompareTo(other.ResultType); }
		public int CompareTo(ResultType other) { return ResultType.CompareTo(other); }
		public int CompareTo(bool other) { return this.Ok.CompareTo(other); }

		public static bool operator ==(Result x, Result y) { return x.ResultType == y.resultType; }
		public static bool operator !=(Result x, Result y) { return !(x == y); }
		/// <summary>
		/// These return the CompareTo value rather than a bool. x &gt; y is positive when x's
		/// ResultType is greater, and x &lt; y is positive when x's ResultType is smaller.
		/// </summary>
		public static int operator >(Result x, Result y) { return x.CompareTo(y); }
		public static int operator <(Result x, Result y) { return y.CompareTo(x); }

		public static implicit operator ResultType (Result result)
		{
			return result.ResultType;
		}

		public static implicit operator string (Result result)
		{
			return result.ToString();
		}

		public static implicit operator bool (Result result)
		{
			return result.Ok;
		}
	}
}
