using System;
using System.Collections;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.Common
{
	/// <summary>
	/// Links the items of a left list to those of a right list with one link component per pair.
	/// </summary>
	public abstract class LinkApplet : VisualApplet
	{
		protected abstract string ViewPage { get; }
		protected abstract int AddLinkAccess { get; }
		protected abstract int DeleteLinkAccess { get; }
		protected abstract string HeaderTitle { get; }
		protected abstract LinkInfo LeftSide { get; }
		protected abstract Type LinkComponentTypeCollection { get; }
		protected abstract string ResultTitle { get; }
		protected abstract LinkInfo RightSide { get; }
		protected abstract string Title { get; }

		protected IEnumerable LeftList
		{
			get { throw new NotImplementedException(); }
		}

		protected IEnumerable RightList
		{
			get { throw new NotImplementedException(); }
		}

		public Result InitView(ICollection leftKeys, ICollection rightKeys)
		{
			throw new NotImplementedException();
		}

		protected virtual object GetLeftSidePrimaryKey(params object[] target)
		{
			throw new NotImplementedException();
		}

		protected virtual object GetRightSidePrimaryKey(params object[] target)
		{
			throw new NotImplementedException();
		}

		public virtual Result AddItemToLeftGrid(params object[] target)
		{
			throw new NotImplementedException();
		}

		public virtual Result AddItemToRightGrid(params object[] target)
		{
			throw new NotImplementedException();
		}

		protected virtual Result SetupPage()
		{
			return Result.Success;
		}

		protected virtual Result CreateLink(ICollection leftSelectedKeys, ICollection rightSelectedKeys)
		{
			throw new NotImplementedException();
		}
	}
}
