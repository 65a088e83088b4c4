// Stand-in for the Boo runtime (Boo.Lang.dll): the dynamic operations that Boo-generated code
// calls, with Boo's rules (truth values, negative indexes, numbers compared across types).
using System;
using System.Collections;
using System.Reflection;
using System.Text;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>
		/// "in" on a dictionary tests its keys.
		/// </summary>
		public static bool op_Member(object lhs, IDictionary rhs)
		{
			return rhs != null && rhs.Contains(lhs);
		}

		public static bool op_Member(object lhs, IList rhs)
		{
			return rhs != null && rhs.Contains(lhs);
		}

		public static bool op_Member(object lhs, IEnumerable rhs)
		{
			if (rhs == null)
				return false;
			foreach (object item in rhs)
				if (EqualityOperator(lhs, item))
					return true;
			return false;
		}

		public static int UnboxInt32(object value)
		{
			if (value is int)
				return (int)value;
			return CheckNumber(value).ToInt32(null);
		}

		public static double UnboxDouble(object value)
		{
			if (value is double)
				return (double)value;
			return CheckNumber(value).ToDouble(null);
		}

		public static bool UnboxBoolean(object value)
		{
			if (value is bool)
				return (bool)value;
			return CheckNumber(value).ToDouble(null) != 0;
		}

		/// <summary>
		/// Boo's truth: null, false, "" and numeric zero are false; any other object is true.
		/// </summary>
		public static bool ToBool(object value)
		{
			if (value == null)
				return false;
			if (value is bool)
				return (bool)value;
			if (value is string)
				return ((string)value).Length > 0;
			if (IsNumber(value))
				return ((IConvertible)value).ToDouble(null) != 0;
			return true;
		}

		/// <summary>
		/// The substring [begin, end); negative ends count from the end and both are clamped.
		/// </summary>
		public static string Mid(string s, int begin, int end)
		{
			begin = ClampIndex(s.Length, begin);
			end = ClampIndex(s.Length, end);
			return s.Substring(begin, end - begin);
		}

		public static int NormalizeArrayIndex(Array a, int index)
		{
			return index < 0 ? Math.Max(0, index + a.Length) : Math.Min(index, a.Length);
		}

		public static string op_Multiply(string s, int count)
		{
			var sb = new StringBuilder(s.Length * count);
			for (int i = 0; i < count; ++i)
				sb.Append(s);
			return sb.ToString();
		}

		public static string op_Addition(string lhs, string rhs)
		{
			return string.Concat(lhs, rhs);
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs)
				return true;
			if (lhs == null)
				return rhs.Equals(lhs);
			if (rhs == null)
				return lhs.Equals(rhs);
			if (IsNumber(lhs) && IsNumber(rhs))
				return ((IConvertible)lhs).ToDouble(null) == ((IConvertible)rhs).ToDouble(null);
			var la = lhs as Array;
			var ra = rhs as Array;
			if (la != null && ra != null) {
				if (la.Length != ra.Length)
					return false;
				for (int i = 0; i < la.Length; ++i)
					if (!EqualityOperator(la.GetValue(i), ra.GetValue(i)))
						return false;
				return true;
			}
			return lhs.Equals(rhs) || rhs.Equals(lhs);
		}

		public static object GetProperty(object target, string name)
		{
			var type = target.GetType();
			var property = type.GetProperty(name);
			if (property != null)
				return property.GetValue(target, null);
			return type.GetField(name).GetValue(target);
		}

		/// <summary>
		/// Numeric comparisons on boxed numbers.
		/// </summary>
		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			double l = CheckNumber(lhs).ToDouble(null);
			double r = CheckNumber(rhs).ToDouble(null);
			// Only the four ordering comparisons are handled here, and any other operator name,
			// such as op_Addition, throws MissingMethodException, whereas Boo's runtime also
			// evaluates arithmetic operators on boxed numbers.
			switch (operatorName) {
				case "op_GreaterThan": return l > r;
				case "op_GreaterThanOrEqual": return l >= r;
				case "op_LessThan": return l < r;
				case "op_LessThanOrEqual": return l <= r;
			}
			throw new MissingMethodException("Boo.Lang.Runtime.RuntimeServices", operatorName);
		}

		/// <summary>
		/// target[args] through the default indexer (name is empty); an array index counts from the
		/// end when negative.
		/// </summary>
		public static object GetSlice(object target, string name, object[] args)
		{
			var array = target as Array;
			if (array != null) {
				int index = UnboxInt32(args[0]);
				return array.GetValue(index < 0 ? index + array.Length : index);
			}
			foreach (PropertyInfo property in target.GetType().GetProperties()) {
				if (property.Name != "Item")
					continue;
				var parameters = property.GetIndexParameters();
				if (parameters.Length == args.Length && parameters[0].ParameterType.IsInstanceOfType(args[0]))
					return property.GetValue(target, args);
			}
			throw new MissingMemberException(target.GetType().FullName, "Item");
		}

		public static IEnumerable GetEnumerable(object enumerable)
		{
			var result = enumerable as IEnumerable;
			if (result == null)
				throw new ApplicationException("Argument is not enumerable (does not implement System.Collections.IEnumerable).");
			return result;
		}

		static bool IsNumber(object value)
		{
			switch (Type.GetTypeCode(value.GetType())) {
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return true;
			}
			return false;
		}

		/// <summary>
		/// Numbers, bools and chars unbox; a string is not parsed.
		/// </summary>
		static IConvertible CheckNumber(object value)
		{
			if (value is string || !(value is IConvertible))
				throw new InvalidCastException("Cannot unbox " + value.GetType().FullName + ".");
			return (IConvertible)value;
		}

		static int ClampIndex(int length, int index)
		{
			if (index < 0)
				index += length;
			return Math.Max(0, Math.Min(index, length));
		}
	}
}
