// Stand-in for Boo.Lang (the Boo runtime that UnityScript code compiled against): the dynamic
// operators RuntimeServices gives translated UnityScript (string +, ==, conversions).
using System;
using System.Globalization;
using System.Reflection;

namespace Boo.Lang
{
	// Scripts import Boo.Lang without using anything in it; this marks the namespace.
	internal static class BooLangNamespace
	{
		internal const string Name = "Boo.Lang";
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// String concatenation, as UnityScript's + with a string on either side (null adds nothing).
		public static string op_Addition(string lhs, string rhs)
		{
			return string.Concat(lhs, rhs);
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return string.Concat(lhs, Text(rhs));
		}

		public static string op_Addition(object lhs, string rhs)
		{
			return string.Concat(Text(lhs), rhs);
		}

		// + on two values of unknown type: strings concatenate, numbers add.
		public static object op_Addition(object lhs, object rhs)
		{
			if (lhs is string || rhs is string || lhs is char || rhs is char)
				return string.Concat(Text(lhs), Text(rhs));
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				if (IsIntegral(lhs) && IsIntegral(rhs))
				{
					long sum = Convert.ToInt64(lhs, CultureInfo.InvariantCulture) + Convert.ToInt64(rhs, CultureInfo.InvariantCulture);
					if (sum >= int.MinValue && sum <= int.MaxValue && !(lhs is long) && !(rhs is long))
						return (int)sum;
					return sum;
				}
				if (lhs is decimal || rhs is decimal)
					return Convert.ToDecimal(lhs, CultureInfo.InvariantCulture) + Convert.ToDecimal(rhs, CultureInfo.InvariantCulture);
				double d = Convert.ToDouble(lhs, CultureInfo.InvariantCulture) + Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
				if (lhs is double || rhs is double)
					return d;
				return (float)d;
			}
			MethodInfo op = FindOperator("op_Addition", lhs, rhs);
			if (op != null)
				return op.Invoke(null, new object[] { lhs, rhs });
			throw new InvalidOperationException("Operator '+' cannot be used with a left hand side of type '" + TypeName(lhs)
				+ "' and a right hand side of type '" + TypeName(rhs) + "'.");
		}

		// ==, as UnityScript compares values of unknown type: the same object, or equal numbers of any
		// numeric type, or Equals (so a destroyed engine object equals null).
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs))
				return true;
			if (lhs == null)
				return rhs.Equals(null);
			if (rhs == null)
				return lhs.Equals(null);
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				if (IsIntegral(lhs) && IsIntegral(rhs))
					return ToInteger(lhs) == ToInteger(rhs);
				return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) == Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
			}
			if (lhs is char && rhs is string)
				return ((string)rhs).Length == 1 && ((string)rhs)[0] == (char)lhs;
			if (rhs is char && lhs is string)
				return ((string)lhs).Length == 1 && ((string)lhs)[0] == (char)rhs;
			MethodInfo op = FindOperator("op_Equality", lhs, rhs);
			if (op != null)
				return (bool)op.Invoke(null, new object[] { lhs, rhs });
			return lhs.Equals(rhs);
		}

		// Converts value to toType: itself when it already is one, numbers (and enums) between numeric
		// types, or through the type's own conversion operators. Null stays null (or the value
		// type's default).
		public static object Coerce(object value, Type toType)
		{
			if (toType == null)
				throw new ArgumentNullException("toType");
			if (value == null)
				return toType.IsValueType && Nullable.GetUnderlyingType(toType) == null ? Activator.CreateInstance(toType) : null;
			if (toType.IsInstanceOfType(value))
				return value;
			Type target = Nullable.GetUnderlyingType(toType) ?? toType;
			if (target.IsEnum && (IsNumber(value) || value.GetType().IsEnum))
				return Enum.ToObject(target, ToInteger(value));
			if (IsNumericType(target) && (IsNumber(value) || value.GetType().IsEnum || value is bool || value is char))
			{
				object source = value.GetType().IsEnum ? (object)ToInteger(value) : value;
				return Convert.ChangeType(source, target, CultureInfo.InvariantCulture);
			}
			if (target == typeof(bool) && IsNumber(value))
				return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
			if (target == typeof(string))
				return value.ToString();
			MethodInfo conversion = FindConversion(value.GetType(), target);
			if (conversion != null)
				return conversion.Invoke(null, new object[] { value });
			throw new InvalidCastException("Cannot cast from source type '" + value.GetType().FullName + "' to destination type '" + toType.FullName + "'.");
		}

		static string Text(object value)
		{
			return value == null ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		static string TypeName(object value)
		{
			return value == null ? "null" : value.GetType().FullName;
		}

		static bool IsNumericType(Type t)
		{
			switch (Type.GetTypeCode(t))
			{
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
					return !t.IsEnum;
				default:
					return false;
			}
		}

		static bool IsNumber(object value)
		{
			return value != null && IsNumericType(value.GetType());
		}

		static bool IsIntegral(object value)
		{
			return IsNumber(value) && !(value is float || value is double || value is decimal);
		}

		static long ToInteger(object value)
		{
			if (value is ulong)
				return unchecked((long)(ulong)value);
			if (value.GetType().IsEnum)
				return Convert.ToInt64(Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
			return Convert.ToInt64(value, CultureInfo.InvariantCulture);
		}

		// A user-defined binary operator on either operand's type that takes both operands.
		static MethodInfo FindOperator(string name, object lhs, object rhs)
		{
			foreach (Type t in new Type[] { lhs.GetType(), rhs.GetType() })
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static))
				{
					if (m.Name != name)
						continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 2 && ps[0].ParameterType.IsInstanceOfType(lhs) && ps[1].ParameterType.IsInstanceOfType(rhs))
						return m;
				}
			return null;
		}

		// An implicit or explicit conversion operator from one type to another, on either type.
		static MethodInfo FindConversion(Type from, Type to)
		{
			foreach (Type t in new Type[] { from, to })
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static))
				{
					if ((m.Name != "op_Implicit" && m.Name != "op_Explicit") || m.ReturnType != to)
						continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(from))
						return m;
				}
			return null;
		}
	}
}
