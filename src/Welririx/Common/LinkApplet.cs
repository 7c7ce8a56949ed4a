using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Common
{
	/// <summary>
	/// Links the items of a left list to those of a right list with one link component per pair.
	/// Its view (ViewPage) shows the lists in the grids leftGrid and rightGrid; each side's Add
	/// button (AddLeft, AddRight) opens the side's popup, whose result goes into that side's list,
	/// and the Link button links the selected items of both grids.
	/// </summary>
	public abstract class LinkApplet : VisualApplet
	{
		#region Fields
		private ArrayList m_alLeft = new ArrayList();
		private ArrayList m_alRight = new ArrayList();
		#endregion

		#region Properties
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
			get { return m_alLeft; }
		}

		protected IEnumerable RightList
		{
			get { return m_alRight; }
		}

		/// <summary>
		/// The class of the link component: the items' class of LinkComponentTypeCollection.
		/// </summary>
		private Type LinkType
		{
			get { return ((Component)Activator.CreateInstance(Component.ClassOf(LinkComponentTypeCollection))).ItemClass; }
		}
		#endregion

		/// <summary>
		/// Fills the lists with the components of the given keys (either may be null) and opens
		/// the view.
		/// </summary>
		public Result InitView(ICollection leftKeys, ICollection rightKeys)
		{
			Result result = AddItems(LeftSide, m_alLeft, leftKeys);
			result += AddItems(RightSide, m_alRight, rightKeys);
			return result + OpenModalWindow(ViewPage, 790, 586, Title);
		}

		/// <summary>
		/// The key of what the left popup closed with: its first value.
		/// </summary>
		protected virtual object GetLeftSidePrimaryKey(params object[] target)
		{
			return target != null && target.Length > 0 ? target[0] : null;
		}

		protected virtual object GetRightSidePrimaryKey(params object[] target)
		{
			return GetLeftSidePrimaryKey(target);
		}

		#region Rules
		public Result AddLeft()
		{
			return CallChildApplet(LeftSide.PopupAppletMoniker, new EventDelegate(AddItemToLeftGrid), LeftSide.PopupArguments);
		}

		public Result AddRight()
		{
			return CallChildApplet(RightSide.PopupAppletMoniker, new EventDelegate(AddItemToRightGrid), RightSide.PopupArguments);
		}

		public virtual Result AddItemToLeftGrid(params object[] target)
		{
			return AddItems(LeftSide, m_alLeft, GetLeftSidePrimaryKey(target));
		}

		public virtual Result AddItemToRightGrid(params object[] target)
		{
			return AddItems(RightSide, m_alRight, GetRightSidePrimaryKey(target));
		}

		/// <summary>
		/// Links the selected items of the left grid to those of the right grid.
		/// </summary>
		public Result Link()
		{
			return CreateLink(((GridState)GetControlValContaining("leftGrid")).GetSelectedList().Keys, ((GridState)GetControlValContaining("rightGrid")).GetSelectedList().Keys);
		}
		#endregion

		#region Page
		/// <summary>
		/// Gives the grids their lists.
		/// </summary>
		protected virtual Result SetupPage()
		{
			Result result = ((Grid)FindControl(GetDecoratedName("leftGrid"))).AddData(LeftList);
			result += ((Grid)FindControl(GetDecoratedName("rightGrid"))).AddData(RightList);
			return result;
		}

		/// <summary>
		/// Before the applet's own view renders, titles its grids and runs SetupPage.
		/// </summary>
		protected override void SaveStateSettings()
		{
			base.SaveStateSettings();
			if (Page != null && Page.Applet == this)
			{
				((Grid)FindControl(GetDecoratedName("leftGrid"))).Title = LeftSide.Title;
				((Grid)FindControl(GetDecoratedName("rightGrid"))).Title = RightSide.Title;
				SetupPage();
			}
		}
		#endregion

		/// <summary>
		/// Adds one link component per pair of keys, its LinkBind properties set to the items of
		/// those keys; a pair already linked is not added again.
		/// </summary>
		protected virtual Result CreateLink(ICollection leftSelectedKeys, ICollection rightSelectedKeys)
		{
			Result result = Result.Success;
			Type type = LinkType;

			foreach (object leftKey in leftSelectedKeys)
			{
				foreach (object rightKey in rightSelectedKeys)
				{
					IComponent left, right, link = (IComponent)Activator.CreateInstance(type);

					result += Find(LeftSide, m_alLeft, leftKey, out left) + Find(RightSide, m_alRight, rightKey, out right);
					result += link.SetProperty(LeftSide.LinkBind, left);
					result += link.SetProperty(RightSide.LinkBind, right);
					if (result.IsSuccess && InquireLink(left, right).IsNoDataFound)
					{
						result += link.Add();
					}
				}
			}

			return result;
		}

		/// <summary>
		/// NoDataFound when no stored link has left and right in its LinkBind columns.
		/// </summary>
		protected Result InquireLink(IComponent left, IComponent right)
		{
			DataTable table;
			Result result = Component.Query(ClassMap.Of(LinkType), LeftSide.LinkBind + "=@p0 AND " + RightSide.LinkBind + "=@p1", new object[] { left.PrimaryKey, right.PrimaryKey }, out table);
			return result.IsSuccess && table.Rows.Count == 0 ? Result.NoDataFound : result;
		}

		#region Lists
		/// <summary>
		/// Adds the components that key stands for (one key, a collection of keys, or components)
		/// when the side's comparer, else their primary key, does not find them in the list.
		/// </summary>
		private Result AddItems(LinkInfo side, ArrayList list, object key)
		{
			Result result = Result.Success;
			IEqualityComparer<IComponent> comparer = side.Comparer as IEqualityComparer<IComponent>;

			foreach (object item in key is ICollection ? (ICollection)key : new object[] { key })
			{
				IComponent comp = item as IComponent;

				if (item != null && comp == null)
				{
					result += Load(side, item, out comp);
				}
				bool listed = comp == null;
				foreach (IComponent other in list)
				{
					listed = listed || (comparer == null ? Equals(other.PrimaryKey, comp.PrimaryKey) : comparer.Equals(other, comp));
				}
				if (!listed)
				{
					list.Add(comp);
				}
			}

			return result;
		}

		/// <summary>
		/// The item of the list whose key (the side's PrimaryKey property, else its primary key)
		/// reads as key; one loaded by its primary key when the list has none.
		/// </summary>
		private Result Find(LinkInfo side, ArrayList list, object key, out IComponent comp)
		{
			foreach (IComponent item in list)
			{
				comp = item;
				if (Convert.ToString(side.PrimaryKey == null ? item.PrimaryKey : item.GetProperty(side.PrimaryKey)) == Convert.ToString(key))
				{
					return Result.Success;
				}
			}
			return Load(side, key, out comp);
		}

		/// <summary>
		/// Loads by its primary key a component of the side's kind: that of the link's LinkBind
		/// property.
		/// </summary>
		private Result Load(LinkInfo side, object key, out IComponent comp)
		{
			Component loaded = (Component)Activator.CreateInstance(Component.ClassOf(LinkType.GetProperty(side.LinkBind).PropertyType));
			comp = loaded;
			return loaded.LoadByPrimaryKey(key);
		}
		#endregion
	}
}
