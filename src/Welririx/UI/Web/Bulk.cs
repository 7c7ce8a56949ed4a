using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;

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
		public readonly IComponent Component;
		public readonly Result Result;

		public BulkUpdateError(IComponent component, Result result)
		{
			Component = component;
			Result = result;
		}

		/// <summary>
		/// The component's business id (ParcelID), else its key, with the message.
		/// </summary>
		public override string ToString()
		{
			return Convert.ToString(Component.GetProperty(Component.GetType().Name + "ID") ?? Component.PrimaryKey) + ": " + Result.Message;
		}
	}

	public static class BulkUpdateService
	{
		/// <summary>
		/// Copies the named binds of source to each target. A bind through a reference
		/// ("Zoning.Code", "Address.StreetName") points the target at the source's referenced
		/// component; one through a reference to its business id ("ParentParcel.ParcelID") loads
		/// that component anew by the id first (an unknown id leaves it empty).
		/// </summary>
		public static void CopyChanges(IComponent source, IComponent[] targets, IList<string> binds)
		{
			Component from = (Component)source;
			foreach (string bind in binds)
			{
				string[] parts = bind.Split(new char[] { '.' }, 2);
				PropertyInfo p = from.Map.Find(parts[0]);
				Component reference = p == null || ClassMap.IsScalar(p.PropertyType) ? null : (Component)source.GetProperty(parts[0]);
				if (reference != null && parts.Length > 1 && parts[1] == reference.GetType().Name + "ID")
				{
					object id = reference.GetProperty(parts[1]);
					reference.SetDefaultValues();
					reference.SetProperty(parts[1], id);
					reference.LoadByID();
				}
				foreach (IComponent target in targets)
				{
					if (reference != null)
						from.CopyValue(p, (Component)target);
					else
						target.SetProperty(bind, source.GetProperty(bind));
				}
			}
		}
	}

	/// <summary>
	/// Changes many components at once: their own fields and, tab by tab, their child rows.
	/// The view names each tab's parts after its action list "&lt;X&gt;Action": the Add/Update
	/// part "&lt;X&gt;AddUpdate", bound to the edit component CompListID + X, and the Search
	/// part "&lt;X&gt;Search", bound to its Search twin.
	/// </summary>
	public abstract class BulkUpdateApplet : VisualApplet
	{
		#region const
		private const string m_ACTION		= "Action";
		private const string m_ADDUPDATE	= "AddUpdate";
		private const string m_SEARCH		= "Search";
		#endregion

		private ArrayList m_alKeys;

		protected abstract string CompListID { get; }
		protected abstract Type ComponentType { get; }
		protected abstract int Height { get; }
		protected abstract string Title { get; }
		protected abstract string ViewPage { get; }
		protected abstract int Width { get; }

		/// <summary>
		/// Keeps the selected components' keys and opens the view with an empty main component,
		/// whose filled fields the update applies.
		/// </summary>
		public Result InitView(ICollection keys)
		{
			m_alKeys = new ArrayList(keys);
			CompList.Add(CompListID, NewItem());
			return OpenModalWindow(ViewPage, Width, Height, Title);
		}

		/// <summary>
		/// On the view's first display: InitializeForm, then every part is off until its action
		/// is chosen.
		/// </summary>
		protected override Result InitialLoad(string ID)
		{
			if (ID != null)
				return Result.Success;
			Result result = InitializeForm();
			foreach (DropDownBox actionList in Controls<DropDownBox>())
				SwitchParts(actionList.ID, BulkUpdateAction.None);
			return result;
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

		/// <summary>
		/// An action list changed: Add and Replace use the Add/Update part, Replace and Delete the
		/// Search part; the other parts are switched off.
		/// </summary>
		public Result ChangeActionRule()
		{
			DropDownBox actionList = (DropDownBox)FindControl(VContext.SourceID);
			BulkUpdateAction action = Action(actionList);
			SwitchParts(actionList.ID, action);
			AfterChangeAction(actionList.ID, action);
			return Result.Success;
		}

		/// <summary>
		/// The Update button: the main component's filled fields go to every selected component,
		/// then each tab with an action changes their child rows. The count of updated items and
		/// the errors are shown.
		/// </summary>
		public Result UpdateRule()
		{
			Result result = Result.Success;
			List<IComponent> list = new List<IComponent>();
			foreach (object key in m_alKeys)
			{
				Component item = NewItem();
				result += item.LoadByPrimaryKey(key);
				list.Add(item);
			}
			List<BulkUpdateError> errors = new List<BulkUpdateError>();
			int itemUpdated = 0;
			IComponent main = CompList.GetByID(CompListID);
			List<string> binds = Filled(Page, CompListID).Keys.ToList();
			if (binds.Count > 0)
			{
				BulkUpdateService.CopyChanges(main, list.ToArray(), binds);
				foreach (IComponent item in list)
					Count(item, item.Update(), errors, ref itemUpdated);
			}
			foreach (DropDownBox actionList in Controls<DropDownBox>())
			{
				BulkUpdateAction action = Action(actionList);
				if (action == BulkUpdateAction.None)
					continue;
				string part = Part(actionList.ID);
				IComponent original = CompList.GetByID(CompListID + part);
				List<string> applicableBinds = action == BulkUpdateAction.Delete ? new List<string>() : Filled(FindControl(part + m_ADDUPDATE), CompListID + part).Keys.ToList();
				IDictionary<string, string> criteria = action == BulkUpdateAction.Add ? new Dictionary<string, string>() : Filled(FindControl(part + m_SEARCH), null);
				result += Update(original, list, ParentBind(main, original, applicableBinds.Concat(criteria.Keys).ToList()), applicableBinds, criteria, action, string.Empty, errors, ref itemUpdated);
			}
			string text = LoadLocalString("ItemsUpdated", itemUpdated.ToString());
			foreach (BulkUpdateError error in errors)
				text += " " + error;
			return result + OpenMessageBox(text);
		}

		/// <summary>
		/// For each parent in list, changes its collection parentBind: Add adds a copy of
		/// original's applicable binds; Replace and Delete act on the children whose criteria
		/// binds hold the given values, Replace storing each again with the copied binds. A new
		/// child is pointed at its parent by the collection, so parentOnChild may be empty.
		/// </summary>
		public virtual Result Update(IComponent original, IEnumerable list, string parentBind, ICollection<string> applicableBinds, IDictionary<string, string> criteria, BulkUpdateAction action, string parentOnChild, IList<BulkUpdateError> errors, ref int itemUpdated)
		{
			List<string> binds = new List<string>(applicableBinds);
			foreach (IComponent parent in list)
			{
				IComponentCollection children = (IComponentCollection)parent.GetProperty(parentBind);
				if (action == BulkUpdateAction.Add)
				{
					IComponent child = children.NewChild();
					BulkUpdateService.CopyChanges(original, new IComponent[] { child }, binds);
					Count(parent, child.Add(), errors, ref itemUpdated);
					continue;
				}
				foreach (IComponent child in children.Cast<IComponent>().ToList())
				{
					if (criteria.Any(criterion => Convert.ToString(child.GetProperty(criterion.Key)) != criterion.Value))
						continue;
					Result result = child.Delete();
					if (action == BulkUpdateAction.Replace)
					{
						BulkUpdateService.CopyChanges(original, new IComponent[] { child }, binds);
						result += child.Add();
					}
					Count(parent, result, errors, ref itemUpdated);
				}
			}
			return Result.Success;
		}

		#region Helpers
		private Component NewItem()
		{
			return (Component)Activator.CreateInstance(Component.ClassOf(ComponentType));
		}

		private static string Part(string actionID)
		{
			return actionID.Substring(0, actionID.Length - m_ACTION.Length);
		}

		private static BulkUpdateAction Action(DropDownBox actionList)
		{
			return (BulkUpdateAction)Enum.Parse(typeof(BulkUpdateAction), actionList.SelectedValue);
		}

		private void SwitchParts(string actionID, BulkUpdateAction action)
		{
			SwitchPart(Part(actionID) + m_ADDUPDATE, action == BulkUpdateAction.Add || action == BulkUpdateAction.Replace);
			SwitchPart(Part(actionID) + m_SEARCH, action == BulkUpdateAction.Replace || action == BulkUpdateAction.Delete);
		}

		private void SwitchPart(string id, bool on)
		{
			foreach (AppletControl control in Page.FindAll<AppletControl>(FindControl(id)))
				Page.AddCommand(new CmdSetControlAttribute(control.ClientID, "enabled", on));
			if (!on)
				AfterDisableControl(id);
		}

		/// <summary>
		/// The binds (after the component id) of the controls in part that hold a value, bound to
		/// compID or, when it is null, to any component; each with the value its component took.
		/// </summary>
		private Dictionary<string, string> Filled(System.Web.UI.Control part, string compID)
		{
			Dictionary<string, string> filled = new Dictionary<string, string>();
			foreach (AppletControl control in Page.FindAll<AppletControl>(part))
			{
				int dot = control.Bind == null ? -1 : control.Bind.IndexOf('.');
				string id = dot < 0 ? null : control.Bind.Substring(0, dot);
				if (id != null && (compID == null || id == compID) && Convert.ToString(ControlValues[control.PostName]).Trim().Length > 0)
					filled[control.Bind.Substring(dot + 1)] = Convert.ToString(CompList.GetByID(id).GetProperty(control.Bind.Substring(dot + 1)));
			}
			return filled;
		}

		/// <summary>
		/// The collection of main holding components like original; of two such (a parcel's
		/// parents and children) the one whose back reference is not among the binds (those
		/// copied and those searched).
		/// </summary>
		private static string ParentBind(IComponent main, IComponent original, ICollection<string> binds)
		{
			foreach (PropertyInfo p in ((Component)main).Map.Collections)
			{
				Component children = (Component)p.GetValue(main, null);
				if (children.ItemClass == original.GetType() && !binds.Any(bind => bind.StartsWith(children.BackRef + ".")))
					return p.Name;
			}
			return null;
		}

		private static void Count(IComponent item, Result result, IList<BulkUpdateError> errors, ref int itemUpdated)
		{
			if (result.HasFailed)
				errors.Add(new BulkUpdateError(item, result));
			else
				itemUpdated++;
		}
		#endregion
	}
}
