using System;
using System.Collections;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.UI.Web
{
	/// <summary>
	/// What a bulk update tab does with the child rows of the selected components.
	/// </summary>
	public enum BulkUpdateAction
	{
		None,
		Add,
		Replace,
		Delete
	}

	/// <summary>
	/// A component that a bulk update could not change, and why.
	/// </summary>
	public class BulkUpdateError
	{
	}

	public static class BulkUpdateService
	{
		public static void CopyChanges(IComponent source, IComponent[] targets, IList<string> binds)
		{
			throw new NotImplementedException();
		}
	}

	/// <summary>
	/// Changes many components at once: their own fields and, tab by tab, their child rows.
	/// </summary>
	public abstract class BulkUpdateApplet : VisualApplet
	{
		protected abstract string CompListID { get; }
		protected abstract Type ComponentType { get; }
		protected abstract int Height { get; }
		protected abstract string Title { get; }
		protected abstract string ViewPage { get; }
		protected abstract int Width { get; }

		public Result InitView(ICollection keys)
		{
			throw new NotImplementedException();
		}

		protected virtual Result InitializeForm()
		{
			return Result.Success;
		}

		protected virtual void AfterChangeAction(string searchID, BulkUpdateAction action)
		{
		}

		protected virtual void AfterDisableControl(string controlID)
		{
		}

		public virtual Result Update(IComponent original, IEnumerable list, string parentBind, ICollection<string> applicableBinds, IDictionary<string, string> criteria, BulkUpdateAction action, string parentOnChild, IList<BulkUpdateError> errors, ref int itemUpdated)
		{
			throw new NotImplementedException();
		}
	}
}
