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
