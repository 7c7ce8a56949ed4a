using System;

namespace Welririx.Core
{
	/// <summary>
	/// Conversions of loosely typed values coming from controls and grid cells.
	/// </summary>
	public static class Converter
	{
		/// <summary>
		/// Null, DBNull and empty text give 0.
		/// </summary>
		public static int CastToInt(object value)
		{
			if (value == null || value is DBNull || value.ToString().Trim().Length == 0)
				return 0;
			return Convert.ToInt32(value);
		}

		/// <summary>
		/// "true", "yes", "on" and "1" in any case are true; anything else is false.
		/// </summary>
		public static bool StringToBoolean(string value)
		{
			switch ((value ?? "").Trim().ToLower())
			{
				case "true":
				case "yes":
				case "on":
				case "1":
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// A value, often text from a form field, as the given type; empty text gives the type's
		/// default (0, DateTime.MinValue, false).
		/// </summary>
		public static object ChangeType(object value, Type type)
		{
			if (value != null && type.IsInstanceOfType(value))
				return value;
			string text = value == null || value is DBNull ? "" : value.ToString().Trim();
			if (type == typeof(string))
				return value == null ? null : text;
			if (text.Length == 0)
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type == typeof(bool))
				return StringToBoolean(text);
			if (type.IsEnum)
				return Enum.Parse(type, text);
			return System.Convert.ChangeType(text, type);
		}
	}

	/// <summary>
	/// The values that stand for "not set" in components and controls.
	/// </summary>
	public static class NullDefault
	{
		public static string StringDefault		{ get { return string.Empty; } }
		public static DateTime DateTimeDefault	{ get { return DateTime.MinValue; } }
	}
}
