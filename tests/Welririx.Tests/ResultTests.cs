using Welririx.Core;
using Xunit;

namespace Welririx.Tests
{
	public class ResultTests
	{
		/// <summary>
		/// Combined with +=, a failure, a warning and NoDataFound each survive the way the
		/// applets read them: a later success does not hide them.
		/// </summary>
		[Fact]
		public void FailureWarningAndNoDataFoundSurviveCombining()
		{
			Result failed = Result.Success;
			failed += new Result(6011L, ResultSeverity.Error, "taken");
			failed += Result.Success;
			Result warned = Result.NoDataFound;
			warned += Result.Success.Add(999, ResultSeverity.Warning, "circular");

			Assert.True(failed.HasFailed && !failed.IsSuccess);
			Assert.Equal(6011L, failed.Code);
			Assert.False(warned.IsSuccess || warned.HasFailed);
			Assert.Equal(999L, warned.Code);
			Assert.True(warned.IsNoDataFound);
			Assert.True((Result.Success + Result.NoDataFound).IsSuccess);
		}
	}
}
