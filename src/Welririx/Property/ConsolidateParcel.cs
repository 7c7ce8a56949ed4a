/*
 * Links parent parcels in the left grid to child parcels in the right grid, and creates the child
 * parcels as needed. The right-side key is not read from a grid. GetRightSidePrimaryKey builds
 * parcels from the DefineParcelsInfo restored from state: either the single stored parcel or a
 * generated series. CreateLink loads each selected parent and may expire it or replace it with a
 * new version. It then adds each selected child that is not loaded yet, copies the checked kinds
 * of linked records from parents not already linked to it, and passes the keys to the base link
 * step. The helpers throw ResultException, which CreateLink and CreateChildren turn into the
 * Result they return.
 */
namespace Welririx.Property 
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Reflection;
	using Welririx.Core;
	using Welririx.Core.Business;
	using Welririx.UI.Web.Controls;
	using Welririx.Search;
	using Welririx.Common;

	#region Class ConsolidateParcel
	/// <summary>
	/// Summary description for ConsolidateParcel.
	/// </summary>
	public class ConsolidateParcel : Page
	{
		#region Public Methods
		/// <summary>
		/// Constructor for ConsolidateParcel.
		/// </summary>
		public ConsolidateParcel()
		{
		}
		#endregion //Public Methods
		
	}
	#endregion // Class ConsolidateParcel

	#region Class ConsolidateParcelApplet
	/// <summary>
	/// Summary description for ConsolidateParcelApplet
	/// </summary>
	public class ConsolidateParcelApplet : LinkApplet
	{
		/// <summary>
		/// Set only by RetrieveStateSettings. GenerateParcels, AddItemToRightGrid, CreateParcel and
		/// CopyGridData read it and assume a stored value was found.
		/// </summary>
		private DefineParcelsInfo _info;

		#region Protected Properties
		//-------------------------------------------------------------------------
		//-------------------------------------------------------------------------
		protected override void CleanUpStateSettings()
		{
			// Removes the stored definition before the base cleanup, so a later
			// RetrieveStateSettings finds nothing under "info".
			ClearStateValue("info");	

			base.CleanUpStateSettings();
		}

		//-------------------------------------------------------------------------
		//-------------------------------------------------------------------------
		protected override Result RetrieveStateSettings()
		{			
			object objInfo = GetStateValue("info");
			// When nothing is stored, _info keeps whatever it already held instead of being reset
			// to null.
			if (objInfo != null)
			{
				_info = (DefineParcelsInfo)objInfo;
			}

			return base.RetrieveStateSettings();
		}		

		//-------------------------------------------------------------------------
		protected override string ViewPage
		{
			get { return base.PagePath + "/ConsolidateParcel.aspx"; }
		}

		//-------------------------------------------------------------------------
		protected override int AddLinkAccess					
		{
			get{ return 0; }
		}

		//-------------------------------------------------------------------------
		protected override int DeleteLinkAccess						
		{
			get{ return 0; }
		}

		//-------------------------------------------------------------------------
		protected override string HeaderTitle									
		{
			get{ return string.Empty; }	
		}

		//-------------------------------------------------------------------------
		protected override Welririx.Core.LinkInfo LeftSide						
		{
			get
			{
				LinkInfo info = new LinkInfo();
					
				// The grid shows each parent's ParcelID, and the link collection stores it under
				// ParentParcel.
				info.GridTextBind = "ParcelID";
				info.LinkBind = "ParentParcel";

				info.PopupAppletMoniker = "Welririx.CDR.ParcelSearchPopupApplet";
				info.PopupArguments = new object[]{true, true, "Welririx.Property.ParcelHierarchy", "ParcelHierarchy.ParentParcel.ParcelID"};
				// Parents are matched by ParcelID without regard to case.
				info.Comparer = new ParcelLinkComparer();
				info.Title = LoadLocalString("LeftGrid", new string[0]);

				return info;
			}//get
		}

		//-------------------------------------------------------------------------
		protected override Type LinkComponentTypeCollection		
		{
			// Links are kept in an IParcelHierarchyCollection, so each link pairs a ParentParcel
			// with a ChildParcel.
			get{ return typeof(IParcelHierarchyCollection); }
		}
		
		//-------------------------------------------------------------------------
		protected override string ResultTitle					
		{
			get{ return string.Empty; }
		}
		
		//-------------------------------------------------------------------------
		protected override Welririx.Core.LinkInfo RightSide						
		{
			get
			{
				LinkInfo info = new LinkInfo();

				info.GridTextBind = "ParcelID";
				// Children are linked through ChildParcel. The primary key is ParcelID, which is
				// why CreateLink walks the right-side keys as strings and matches them against
				// ParcelID.
				info.LinkBind = "ChildParcel";

				// The popup that defines the children takes no arguments. Its result reaches this
				// applet as the DefineParcelsInfo held in state.
				info.PopupAppletMoniker = "Welririx.Property.DefineParcelsApplet";
				info.PopupArguments = new object[]{};
				info.PrimaryKey ="ParcelID";
				info.Comparer = new ParcelLinkComparer();
				info.Title = LoadLocalString("RightGrid", new string[0]);

				return info;
			}//get
		}

		//-------------------------------------------------------------------------
		protected override string Title				
		{
			get{ return LoadLocalString("Title", new string[0]); }
		}
		#endregion // Protected Properties

		//-------------------------------------------------------------------------
		/// <summary>
		/// Default implementation looks up the value of the 'Page controller'.  
		/// Apple writers can over-ride this to do things like concatenate or 
		/// perform business logic on the selected key.
		/// </summary>
		/// <param name="target">An arg array of objects for parameterization</param>
		/// <returns>The primary key value of the right side</returns>
		protected override object GetRightSidePrimaryKey(params object[] target)
		{
			// Ignores target. The "key" is an array of parcels built from _info, so adding to the
			// right grid yields new, possibly unsaved parcels.
			return GenerateParcels();
		}

		//-------------------------------------------------------------------------
		public override Result AddItemToRightGrid(params object[] target)
		{
			// Whatever was passed in is dropped, and the stored definition is handed to the base
			// as the single argument.
			return base.AddItemToRightGrid(_info);	
		}

		//-------------------------------------------------------------------------
		protected override Result SetupPage()
		{
			Grid leftGrid = FindControl(GetDecoratedName("leftGrid")) as Grid;
			Grid rightGrid = FindControl(GetDecoratedName("rightGrid")) as Grid;

			// Results are combined with +=, so the page setup reports a failure from either grid.
			Result result = leftGrid.AddData(LeftList);
			result += rightGrid.AddData(RightList);

			return result;
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// Default implementation looks up the value of the 'Page controller'.  
		/// Apple writers can over-ride this to do things like concatenate or 
		/// perform business logic on the selected key.
		/// </summary>
		/// <param name="target">An arg array of objects for parameterization</param>
		/// <returns>The primary key value of the left side</returns>
		protected override object GetLeftSidePrimaryKey(params object[] target)
		{
			object key = null;

			// A null or empty argument array leaves the key null.
			if ((target != null) && (target.Length > 0))
			{
				if (target[ 0 ] is GridState)
				{
					key = ((GridState) target[ 0 ]).SelectedKey;
				}
				else if (target[ 0 ] is int)
				{
					// If the new parcel has been added to the grid based on the 
					// original parcelkey it's as the result of a success so return that value.
					key = target;
				}
			}

			return key;
		}

		//-------------------------------------------------------------------------
		protected override Result CreateLink(ICollection leftSelectedKeys, ICollection rightSelectedKeys)
		{
			Result result = Result.Success;

			try 
			{
				List<int> leftKeys = new List<int>();
				List<IParcel> parentList = new List<IParcel>();
				List<string> rightKeys = new List<string>();

				// Read from the control whose name contains "ddAction". "Expire" and "Version"
				// change the parent; any other value links the parent as loaded.
				string action = GetControlValContaining<string>("ddAction");

				// Each left key is cast to int. Any other key type raises InvalidCastException,
				// which the general catch turns into an Error result.
				foreach (int key in leftSelectedKeys)
				{
					IParcel parent = NewComponent<IParcel>();					
					parent.ParcelKey = key;
					result += parent.Load();

					// The parent is added before a version can replace it. Later data is therefore
					// copied from the originally loaded parcel, not from the new version.
					parentList.Add(parent);

					if (action == "Expire")
					{						
						// Sets the expiry to the current local time and saves it right away,
						// before any child is created.
						parent.ExpireDate = DateTime.Now;
						result += parent.Update();
					}
					else if (action == "Version") 
					{
						// Create a new version of the parcel
						IParcel newParcel = null;

						result += parent.CreateNewVersion(out newParcel);

						// From here on the new version stands in for the parent, so its key is the
						// one that gets linked.
						parent = newParcel;

						result += AddItemToLeftGrid(newParcel.ParcelKey);
					}



					leftKeys.Add(parent.ParcelKey);
				}

				// The combined result covers every Load, Update and CreateNewVersion. One failure
				// skips all child creation and linking.
				if (result.IsSuccess)
				{					
					// Matching is by exact ParcelID, which is case-sensitive, unlike
					// ParcelLinkComparer. A selected key that matches no parcel in RightList is
					// silently skipped.
					foreach (string key in rightSelectedKeys)
					{
						foreach (IComponent component in RightList)
						{							
							IParcel parcel = component as IParcel; 

							if (parcel.ParcelID == key)
							{
								CreateParcel(parcel);
								// Copies only from parents for which InquireLink finds no existing
								// link to this child. Because forceAll is false, only the
								// categories checked in _info are copied.
								CopyGridData(parcel, parentList.FindAll(parent => InquireLink(parent, parcel).IsNoDataFound), false);

								rightKeys.Add(parcel.ParcelID);
							}
						}
					}

					// The base receives int parent keys and string ParcelIDs, so the left and
					// right key types differ.
					result += base.CreateLink(leftKeys, rightKeys);
				}
			}

			catch (ResultException re)
			{
				// Raised by CreateParcel or the copy helpers. Steps that already ran, such as an
				// expiry update, are not undone here.
				result = re.Result;											
			}
			catch (Exception ex)
			{
				result = new Result(-1, ResultSeverity.Error, ex);
			}

			return result;
		}

		/// <summary>
		/// Adds the selected right-side parcels without linking them and without copying
		/// per-category data from parents. Failures come back with Warning severity, whereas
		/// CreateLink reports Error.
		/// </summary>
		public Result CreateChildren()
		{
			Result result = Result.Success;

			GridState rightState = GetControlValContaining("rightGrid") as GridState;
			ICollection rightSelectedKeys = rightState.GetSelectedList().Keys;

			try 
			{
				foreach (string key in rightSelectedKeys)
				{
					foreach (IComponent component in RightList)
					{							
						IParcel parcel = component as IParcel; 

						if (parcel.ParcelID == key)
						{
							CreateParcel(parcel);							
						}
					}
				}
			}

			catch (ResultException re)
			{
				result = re.Result;											
			}
			catch (Exception ex)
			{
				result = new Result(-1, ResultSeverity.Warning, ex);
			}

			return result;
		}

		private void CreateParcel(IParcel parcel)
		{
			// A parcel that is already loaded is treated as existing and is left untouched.
			if (!parcel.IsLoaded)
			{
				Result r = parcel.Add();
				if (r.HasFailed) 
				{
					// A duplicate-key failure gets a message naming the ParcelID. Every other
					// failure is rethrown with its own result.
					if (r.Code == Welririx.Core.Data.DataProvider.m_DUPLICATE) 
					{
						throw new ResultException(new Result(-1, ResultSeverity.Error, parcel.ParcelID + " already exists in the system."));
					}

					throw new ResultException(r);
				}

				// If we are copying the details from each of the sub-parents we need to force
				// the copy anyway when we have multiple parcels and save on each.
				if (_info.option == "Multiple")
				{
					CopyGridData(parcel, _info.parcel, true);
				}
			}
		}

		private void CopyGridData(IParcel parcel, IParcel parent, bool forceAll)
		{
			CopyGridData(parcel, new List<IParcel>() {parent}, forceAll);
		}
		
		//-------------------------------------------------------------------------
		private void CopyGridData(IParcel parcel, List<IParcel> parentList, bool forceAll)
		{
			// Each check pairs a collection property on the parents with the key used to spot
			// repeats. Only addresses, contacts and attachments skip repeated keys. For example,
			// address key 42 linked to two parents is copied once. The other categories copy every
			// item, and CopyCollectionItems ignores duplicate-key add errors.
			if (_info.@checked["addresses"] || forceAll)
			{
				CopyWelririxGridFromParents(parcel, parentList, "AddressParcelLinks", "Parcel", "Address.AddressKey", true);
			}
			if (_info.@checked["contacts"] || forceAll)
			{
				CopyWelririxGridFromParents(parcel, parentList, "ParcelContactLinks", "ParcelKey", "ContactKey.ContactKey", true);
			}
			if (_info.@checked["districts"] || forceAll)
			{
				CopyWelririxGridFromParents(parcel, parentList, "ParcelDistricts", "Parcel", "District.Code", false);
			}
			if (_info.@checked["easements"] || forceAll)
			{
				CopyWelririxGridFromParents(parcel, parentList, "ParcelEasements", "Parcel", "Type.Code", false);
			}
			if (_info.@checked["landuse"] || forceAll)
			{
				CopyWelririxGridFromParents(parcel, parentList, "ParcelLandUses", "Parcel", "LandUseType.Code", false);
			}
			if (_info.@checked["liens"] || forceAll)
			{
				CopyWelririxGridFromParents(parcel, parentList, "ParcelLiens", "Parcel", "FilingType.Code", false);
			}
			if (_info.@checked["notices"] || forceAll)
			{
				CopyWelririxGridFromParents(parcel, parentList, "ParcelNotices", "Parcel", "Type.Code", false);
			}
			if (_info.@checked["zoning"] || forceAll)
			{
				CopyWelririxGridFromParents(parcel, parentList, "ParcelZones", "Parcel", "Zoning.Code", false);
			}
			if (_info.@checked["area"] || forceAll)
			{
				CopyWelririxGridFromParents(parcel, parentList, "ParcelImperviousAreas", "Parcel", "ImperviousAreaValue", false);
			}
			if (_info.@checked["attachments"] || forceAll)
			{
				CopyWelririxGridFromParents(parcel, parentList, "ParcelAttachments", "Parcel", "Attachment.AttachmentKey", true);
			}
			if (_info.@checked["detailFromParent"] || forceAll)
			{
				// Agency details are copied without the basic parcel information; only
				// GenerateParcels passes true for that.
				CopyAgencyDetails(parcel, parentList, false);
			}
		}
	
		//-------------------------------------------------------------------------
		private static void CopyAgencyDetails(IParcel parcel, List<IParcel> parentList, bool copyDetailpage)
		{
			AgencyPageExtensionColl agencyDetails;
			// If the extension list for the DefineParcels second page fails to load or is null, no
			// agency details are copied and no error is raised.
			Result result = ServerApplication.GetPageExtensionCollection("Property", "DefineParcelsApplet", "DefineParcelsPageTwo.aspx", out agencyDetails);
	
			if (result.IsSuccess && agencyDetails != null)
			{	
				foreach(AgencyPageExtension agencyDetail in agencyDetails)
				{	
					foreach (IParcel parentParcel in parentList)
					{
						IEnhancedComponent parentComponent = null, currentComponent = null;

						// Each extension is loaded for both the parent and the target parcel.
						// Either failure stops the whole copy by throwing.
						result = ServerApplication.LoadPersonalizedComponent(agencyDetail.ChildMoniker, parentParcel, ref parentComponent);
					
						if (result.HasFailed)
						{
							throw new ResultException(result);
						}

						result += ServerApplication.LoadPersonalizedComponent(agencyDetail.ChildMoniker, parcel, ref currentComponent);
					
						if (result.HasFailed)
						{
							throw new ResultException(result);
						}

						// A collection extension is copied item by item into the target's matching
						// collection, with no repeat filtering.
						IEnhancedComponentCollection collection = parentComponent as IEnhancedComponentCollection;
					
						List<object> list = new List<object>();

						if (collection != null)
						{
							CopyCollectionItems(collection, parcel, ((IEnhancedComponentCollection)currentComponent), false, list);
						}
						else
						{	
							if (copyDetailpage)
							{
								result = parcel.CopyBasicInformation(parentParcel, false, false, true, agencyDetail.ChildMoniker, agencyDetail.ParentProperty);
							}

							// A non-collection extension is scanned by reflection. Each property
							// whose type is an EnhancedComponentCollection is copied into the
							// target component's property of the same name.
							PropertyInfo[] collectionInfo = parentComponent.GetType().GetProperties();
			
							foreach (PropertyInfo info in collectionInfo)
							{
								if (typeof(EnhancedComponentCollection).IsAssignableFrom(info.PropertyType))
								{
									EnhancedComponentCollection childCollection = parentComponent.GetProperty<EnhancedComponentCollection>(info.Name);

									CopyCollectionItems(childCollection, currentComponent, currentComponent.GetProperty<EnhancedComponentCollection>(info.Name), false, list);
								}
							}
						}	
					}
				} // end foreach
			} // end if
		}
	
		//-------------------------------------------------------------------------
		private static void CopyCollectionItems(IComponentCollection collection, IComponent parent, IComponentCollection childCollection, bool excludeDuplicates, List<object> alreadyAdded, string childPKBind = null)
		{
			// Each remaining item is linked to the target parent, and it is added only when that
			// parent is loaded. An unsaved parent just gets the in-memory links.
			foreach (IComponent item in collection)
			{
				
				if (IsExpired(item))
				{					
					continue;
				}

				// With childPKBind, repeats are judged by a bound property such as
				// "Address.AddressKey" rather than by the item's own primary key.
				object pk = childPKBind == null ? item.PrimaryKey : item.GetProperty(childPKBind);

				if (excludeDuplicates && ContainItem(alreadyAdded, pk))
				{
					continue;
				}

				// The key is recorded before linking, so a later failure still leaves it marked as
				// seen.
				alreadyAdded.Add(pk);

				Result result = item.LinkToParent((Component)parent, true);

				if (result.HasFailed)
				{					
					throw new ResultException(result);
				}

				if (parent.IsLoaded)
				{
					result += item.Add();

					// Duplicate-key failures are ignored, so copying the same record from two
					// parents does not abort.
					if (result.HasFailed && result.Code != Welririx.Core.Data.DataProvider.m_DUPLICATE) // errors because we add the item twice are ignored
					{	
						throw new ResultException(result);
					}
				}
			}		
		}

		//-------------------------------------------------------------------------
		private static void CopyWelririxGridFromParents(IParcel parcel, List<IParcel> parentList, string parcelBind, string parentBind, string childPKBind, bool excludeDuplicates)
		{
			// One list is shared across all parents, so repeat filtering spans parents, not just
			// one collection.
			List<object> list = new List<object>();

			foreach (IParcel parent in parentList)
			{
				IComponentCollection collection = parent.GetProperty(parcelBind) as IComponentCollection;
				CopyCollectionItems(collection, parcel, null, excludeDuplicates, list, childPKBind);
			}
		}

		private static bool IsExpired(IComponent component)
		{
			bool expired = false;

			// filter out expired links, because they are no longer relevant
			if (component.GetTheSchemaTable().Columns.ContainsCommonId("ExpireDate"))
			{
				DateTime expireDate = (DateTime)component.GetProperty("ExpireDate");
				if ((!Component.IsEmptyValue(expireDate)) && (!Component.IsNullRecValue(expireDate)))
				{
					expired = expireDate < DateTime.Now;
				}
			}

			return expired;
		}

		//-------------------------------------------------------------------------
		private static bool ContainItem(List<object> list, object itemToCheck)
		{
			bool result = false;

			foreach (object item in list)
			{
				// Null entries never match, so an item whose key is null is never excluded as a
				// repeat.
				if ((item != null) && (item.Equals(itemToCheck)))
				{
					result = true;
					break;
				}
			}

			return result;
		}

		private IParcel[] GenerateParcels()
		{
			List<IParcel> list = new List<IParcel>();

			// If we are processing a single parcel then just add it back
			if (_info.option == "Single")
			{
				// The same parcel object is returned, not a copy.
				list.Add(_info.parcel);
			}
			else
			{
				// We have to generate the parcels here after post-back
				// or the save event will not fire.
				IParcel[] generatedList = _info.parcel.Generate(_info.prefix, _info.suffixFrom, _info.suffixTo, _info.width, _info.fill);

				list.AddRange(generatedList);

				// Subpercel generation will have overwritten important parcel details. Copy these back on.
				foreach (IParcel child in generatedList)
				{
					// The series is built from the prefix, the suffix range, the width and the
					// fill stored in _info. Each generated child then gets the defining parcel's
					// basic information and agency details, including the basic-information step.
					child.CopyBasicInformation(_info.parcel, true, true);
					CopyAgencyDetails(child, new List<IParcel>(new IParcel[]{_info.parcel}), true);
				}
			}

			return list.ToArray();
		}
		
		//-------------------------------------------------------------------------
		private class ParcelLinkComparer : ILinkComparer, IEqualityComparer<IComponent>, IComparer<IComponent>
		{
			#region IEqualityComparer<IComponent> Members

			//-------------------------------------------------------------------------
			public bool Equals(IComponent a, IComponent b)
			{
				// Two nulls, or the same reference, are equal, and a single null is never equal to
				// anything. Otherwise the lower-cased ParcelIDs are compared, so "AB1" equals
				// "ab1".
				if (Object.ReferenceEquals(a, b) 
					|| ((a == null) && (b == null)))
				{
					return true;
				}

				if (a == null)
				{
					return false;
				}

				if (b == null)
				{
					return false;
				}

				return ((IParcel)a).ParcelID.ToLower() == ((IParcel)b).ParcelID.ToLower();
			}

			//-------------------------------------------------------------------------
			public int GetHashCode(IComponent obj)
			{
				return obj.GetHashCode();
			}

			#endregion IEqualityComparer<IComponent> Members

			#region IComparer<IComponent> Members

			//-------------------------------------------------------------------------
			public int Compare(IComponent a, IComponent b)
			{
				if ((a == b) 
					|| ((a == null) && (b == null)))
				{
					return 0;
				}
				// Null sorts before any parcel. Lower-cased IDs are compared as text, so "P-10"
				// sorts before "p-9" because the character '1' comes before '9'.
				if (a == null)
				{
					return -1;
				}
				if (b == null)
				{
					return 1;
				}
				return ((IParcel)a).ParcelID.ToLower().CompareTo(((IParcel)b).ParcelID.ToLower());
			}

			#endregion IComparer<IComponent> Members
		}
	}
	#endregion // Class ConsolidateParcelApplet
}
