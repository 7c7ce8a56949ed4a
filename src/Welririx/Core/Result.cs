using System;

namespace Welririx.Core
{
	/// <summary>
	/// How bad a result is. Only Success lets IsSuccess answer true; only Error lets HasFailed
	/// answer true, so a warning stops a rule without counting as a failure.
	/// </summary>
	public enum ResultSeverity
	{
		Success,
		Warning,
		Error
	}

	/// <summary>
	/// Outcome of every component and applet call. Results are combined with + (or +=): the worse
	/// severity wins with its code and message, and a NoDataFound mark survives the combination.
	/// </summary>
	public class Result
	{
		#region Fields
		private long			m_lCode;
		private ResultSeverity	m_Severity;
		private string			m_sMessage;
		private bool			m_bNoDataFound;
		#endregion

		#region Constructors
		private Result()
		{
			m_Severity	= ResultSeverity.Success;
			m_sMessage	= string.Empty;
		}

		public Result(long code, ResultSeverity severity, string message)
		{
			m_lCode		= code;
			m_Severity	= severity;
			m_sMessage	= message ?? string.Empty;
		}

		public Result(long code, ResultSeverity severity, Exception ex) : this(code, severity, ex.Message)
		{
		}

		/// <summary>
		/// The sender is only named for the caller's benefit; it is not kept.
		/// </summary>
		public Result(object sender, long code, ResultSeverity severity, string message) : this(code, severity, message)
		{
		}
		#endregion

		#region Properties
		public static Result Success
		{
			get { return new Result(); }
		}

		public static Result NoDataFound
		{
			get
			{
				Result r = new Result();
				r.m_bNoDataFound = true;
				return r;
			}
		}

		public bool IsSuccess		{ get { return m_Severity == ResultSeverity.Success; } }
		public bool HasFailed		{ get { return m_Severity == ResultSeverity.Error; } }
		public bool IsNoDataFound	{ get { return m_bNoDataFound; } }
		public long Code			{ get { return m_lCode; } }
		public string Message		{ get { return m_sMessage; } }
		#endregion

		#region Combining
		public Result Add(long code, ResultSeverity severity, string message)
		{
			return this + new Result(code, severity, message);
		}

		public static Result operator +(Result first, Result second)
		{
			Result worse = second.m_Severity > first.m_Severity ? second : first;
			Result r = new Result(worse.m_lCode, worse.m_Severity, worse.m_sMessage);
			if (first.m_sMessage.Length > 0 && second.m_sMessage.Length > 0 && first.m_Severity != ResultSeverity.Success && second.m_Severity != ResultSeverity.Success)
				r.m_sMessage = first.m_sMessage + Environment.NewLine + second.m_sMessage;
			r.m_bNoDataFound = first.m_bNoDataFound || second.m_bNoDataFound;
			return r;
		}
		#endregion
	}

	/// <summary>
	/// Carries a failed result out of code that cannot return one.
	/// </summary>
	public class ResultException : Exception
	{
		private Result m_Result;

		public ResultException(Result result) : base(result.Message)
		{
			m_Result = result;
		}

		public Result Result
		{
			get { return m_Result; }
		}
	}
}
