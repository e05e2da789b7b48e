// Stand-in for Boo.Lang.Runtime.RuntimeServices from the Boo/UnityScript runtime (not part of this project): only the members the game calls.
using System;
using System.Reflection;

namespace Boo.Lang.Runtime {
	/// <summary>The helpers compiled Boo/UnityScript code calls for array addition and late-bound conversions.</summary>
	public static class RuntimeServices {
		/// <summary>Returns a new array of resultingElementType holding lhs's elements followed by rhs's.</summary>
		public static Array AddArrays(Type resultingElementType, Array lhs, Array rhs) {
			Array result = Array.CreateInstance(resultingElementType, lhs.Length + rhs.Length);
			Array.Copy(lhs, 0, result, 0, lhs.Length);
			Array.Copy(rhs, 0, result, lhs.Length, rhs.Length);
			return result;
		}

		/// <summary>
		/// Converts value to toType: null and values already of that type are returned as they are,
		/// numbers (and bool, char) are converted to the numeric type, and otherwise an implicit
		/// conversion operator from value's type to toType is applied. With none, value comes back
		/// unchanged, so the caller's cast fails.
		/// </summary>
		public static object Coerce(object value, Type toType) {
			if (value == null || toType.IsInstanceOfType(value)) return value;
			TypeCode toCode = Type.GetTypeCode(toType);
			if (value is IConvertible convertible && IsPromotableNumeric(convertible.GetTypeCode()) && IsPromotableNumeric(toCode))
				return Convert.ChangeType(value, toCode);
			MethodInfo conversion = FindImplicitConversion(value.GetType(), toType, toType) ?? FindImplicitConversion(value.GetType(), toType, value.GetType());
			return conversion != null ? conversion.Invoke(null, new[] { value }) : value;
		}

		/// <summary>Unboxes an int, or converts any other boxed number (or bool, char) to int; anything else throws InvalidCastException.</summary>
		public static int UnboxInt32(object value) {
			if (value is int i) return i;
			IConvertible convertible = (IConvertible)value;
			if (!IsPromotableNumeric(convertible.GetTypeCode())) throw new InvalidCastException();
			return convertible.ToInt32(null);
		}

		private static bool IsPromotableNumeric(TypeCode code) {
			switch (code) {
				case TypeCode.Boolean: case TypeCode.Char:
				case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
				case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
				case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
					return true;
				default:
					return false;
			}
		}

		private static MethodInfo FindImplicitConversion(Type fromType, Type toType, Type declaringType) {
			foreach (MethodInfo method in declaringType.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)) {
				if (method.Name != "op_Implicit" || !toType.IsAssignableFrom(method.ReturnType)) continue;
				ParameterInfo[] parameters = method.GetParameters();
				if (parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(fromType)) return method;
			}
			return null;
		}
	}
}
