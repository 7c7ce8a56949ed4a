using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	/// <summary>
	/// Shows one record; Next and Previous move through the keys of the grid it was opened from.
	/// </summary>
	public class InfoViewerApplet : VisualApplet
	{
		private object m_Key;
		private ArrayList m_alKeys;
		private string m_sBind;

		public virtual Result InitView(object key)
		{
			InitInfoViewer(key, null);
			return SetViewPage(PageUrl);
		}

		/// <summary>
		/// Keeps the record's key, the component it is loaded into, and the keys of the parent's
		/// grid that opened the viewer.
		/// </summary>
		public Result InitInfoViewer(object key, string bindId)
		{
			m_Key = key;
			m_sBind = bindId;
			GridState grid = Parent == null ? null : Parent.GetControlValue(Parent.VContext.SourceID ?? "") as GridState;
			m_alKeys = grid == null ? null : grid.Keys;
			return Result.Success;
		}

		public virtual Result InfoNextButtonClicked(object key, bool windowClosed)
		{
			return Reload(key);
		}

		public virtual Result InfoPreviousButtonClicked(object key, bool windowClosed)
		{
			return Reload(key);
		}

		public virtual Result GetMainBusObjPageCollection(out BusObjPageCollection BusObjColl)
		{
			BusObjColl = new BusObjPageCollection();
			return Result.Success;
		}

		/// <summary>
		/// The key step places away from the current one, or null past either end.
		/// </summary>
		internal object StepKey(int step)
		{
			int index = m_alKeys == null ? -1 : m_alKeys.IndexOf(m_Key);
			return index < 0 || index + step < 0 || index + step >= m_alKeys.Count ? null : m_alKeys[index + step];
		}

		private Result Reload(object key)
		{
			if (key == null)
				return Result.Success;
			m_Key = key;
			return ((Component)CompList.GetByID(m_sBind)).LoadByPrimaryKey(key);
		}
	}
}
