/*
 * Applies one grid edit (an added row, an updated row or a deleted key) to a child collection of a
 * parcel business object, and can also write that change to the database. FromGrid finds the
 * collection from the grid's Bind path and checks for an added row first, then an updated row,
 * then deleted keys. BindGridRowsToComponent copies the bound cells onto the child. Database
 * writes use paired Add, Update and Delete transaction methods. The two-argument form first
 * inquires the main object, then the one-argument form wraps the operation in begin, then commit
 * or rollback. Results are combined with +=, so each step's outcome joins the earlier ones.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Xml.Serialization;

using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Common;
using Welririx.Core.Business;
using Welririx.Property;

namespace Welririx.Property {
	internal sealed class ParcelApplet_Util {
		/// <summary>
		/// Returns the argument cast to GridState, or null when the argument is null or of any
		/// other type.
		/// </summary>
		public static Welririx.UI.Web.Controls.GridState GridState(object o) {
			return (o is Welririx.UI.Web.Controls.GridState) ?((Welririx.UI.Web.Controls.GridState)o):null ;
		}
		#region db methods
		//
		// AddressParcelLink
		//
		public static Result DeleteAddressParcelLink(IParcel parcel, GridState gs, bool bUpdateDB) {
			// Starts as Success, so a call with no grid, no deleted keys, no parcel or no matching
			// link returns Success unchanged.
			Result result = Result.Success;
			if (gs != null) {
				ArrayList deletedKeys = gs.DeletedKeys;
				if (deletedKeys.Count > 0) {
					if (parcel != null) {
						// Only the first deleted key is used, compared as an int with each link's
						// address key; for example, a key of "42" matches the link whose
						// Address.AddressKey is 42.
						int objectkey = ParseKey(deletedKeys[0]);
						for (int i = 0; i < parcel.AddressParcelLinks.Count ; i++) {								
							IAddressParcelLink tempLink =parcel.AddressParcelLinks[i];
							if (tempLink.Address.AddressKey == objectkey) {
								result = parcel.AddressParcelLinks.RemoveAt(i);
								// When bUpdateDB is false, only the in-memory removal happens;
								// otherwise the removed link is also deleted through the parcel's
								// inquire-then-delete transaction, and that result is added to the
								// removal result.
								if(!bUpdateDB) break;
								result += DeleteTransaction(parcel, tempLink);
								break;
							}
						}
					}
				}
			}
			return result;
		}
		//
		// ParcelContact
		//
		public static Result DeleteParcelContactLink(IParcel parcel, GridState gs, bool bUpdateDB) {
			Result result = Result.Success;
			if (gs != null) {
				ArrayList deletedKeys = gs.DeletedKeys;
				if (deletedKeys.Count > 0) {
					if (parcel != null) {
						// Here keys are compared as strings against each link's
						// LinkKey.ToString(), so "7" matches a LinkKey of 7 but "07" does not.
						string objectkey = deletedKeys[0].ToString();
						for (int i = 0; i < parcel.ParcelContactLinks.Count ; i++) {								
							IParcelContactLink tempLink = parcel.ParcelContactLinks[i] as IParcelContactLink;
							if (objectkey.Equals(tempLink.LinkKey.ToString())) {
								result = parcel.ParcelContactLinks.RemoveAt(i);
								if(!bUpdateDB) break;
								result += DeleteTransaction(parcel, tempLink);
								break;
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Copies the cells of the single added row, or, when none was added, the single updated
		/// row, onto item through SetProperty; any other row count returns NoDataFound.
		/// </summary>
		public static Result BindGridRowsToComponent(GridState gs, ref IComponent item) {

			Result result = Result.Success;
			GridState.GridRowCollection rc =null;
			if(gs.AddedRows.Count > 0) {
				rc = gs.AddedRows;
			}
			else if (gs.UpdatedRows.Count > 0) {
				rc = gs.UpdatedRows;
			}
			if (rc != null &&( rc.Count == 1 )) {
				foreach(GridState.GridCell cell in rc[0].Cells) {
					if(cell.Column.ID != null){
						// Only columns whose ID starts with "gc_b_" and that have a non-empty Bind
						// are written, with Bind used as the property path on item.
						if( cell.Column.ID.StartsWith("gc_b_") && cell.Column.Bind.Length > 0 ) {
							result+= item.SetProperty(cell.Column.Bind, cell.Value);
							if( result.IsSuccess && item is IParcelHierarchy ){
								// For a hierarchy link, once a ParentParcel or ChildParcel ID is
								// set, that parcel is loaded by the ID; this is skipped once the
								// accumulated result is no longer a success.
								if(cell.Column.Bind.EndsWith("ParentParcel.ParcelID"))
									result += ((IParcelHierarchy)item).ParentParcel.LoadByID();
								else if(cell.Column.Bind.EndsWith("ChildParcel.ParcelID"))
									result += ((IParcelHierarchy)item).ChildParcel.LoadByID();
							}
						} 
					}
				}
			}
			else
				result = Result.NoDataFound;

			return result;
		}

		public static Result FromGrid(Welririx.Core.Business.IComponent boMain, GridState gs, bool bUpdateDB) {
			Result result = Result.Success;
			ParcelAppletInfo ei;
			ei = new ParcelAppletInfo();

			if ((boMain != null) && (gs.Bind != null) && (gs.Bind.Length > 0)) {
				// The text after the first dot in gs.Bind names the collection property on boMain;
				// for example, "Parcel.ParcelChildren" gives "ParcelChildren", and with no dot
				// IndexOf returns -1 so the whole Bind is used.
				string property = gs.Bind.Substring(gs.Bind.IndexOf(".") + 1);
				object o = boMain.GetProperty(property);
				if (o is IComponentCollection) {
					IComponentCollection collection = (IComponentCollection) o;
					IComponent item = null;
					// Only one of add, update or delete is handled per call, checked in that
					// order.
					if (gs.AddedRows.Count > 0) {
						// The new child is created inside the collection before binding, so it is
						// removed again when binding finds no single row.
						item = collection.NewChild();
						result += BindGridRowsToComponent(gs, ref item);
						if (result.IsNoDataFound) {
							result += collection.Remove(item);
						}
						else {
							if (item is IParcelHierarchy) {
								if (property.Equals("ParcelParents")) {
									// The main parcel fills the other end of the link unless the
									// bound ID equals the main parcel's own ID, which would link
									// the parcel to itself; that case adds the circular-link code,
									// as a warning for parents and as an error for children.
									if (((IParcelHierarchy) item).ParentParcel.ParcelID !=((IParcel) boMain).ParcelID)
										((IParcelHierarchy) item).ChildParcel =((IParcel) boMain);
									else
										result = result.Add(ei.CircularLinkErrorCode, ResultSeverity.Warning, ei.CircularLinkErrorDesc);
								}
								else
									if (property.Equals("ParcelChildren")) {
										if (((IParcelHierarchy) item).ChildParcel.ParcelID !=((IParcel) boMain).ParcelID)
											((IParcelHierarchy) item).ParentParcel =((IParcel) boMain);
										else
											result = result.Add(ei.CircularLinkErrorCode, ResultSeverity.Error, ei.CircularLinkErrorDesc);
									}
							}
							// Only a fully successful bind and link reaches the database, and the
							// grid is refreshed only when nothing failed; a refused row is taken
							// back out of the collection.
							if (result.IsSuccess && bUpdateDB)
								result += AddTransaction(boMain, item);
							if (result.IsSuccess)
								gs.Refresh(true);
							else
								collection.Remove(item);
						}
					}
					else
						if (gs.UpdatedRows.Count > 0) {
							GridState.GridRowCollection rows = gs.UpdatedRows;
							if (rows.Count == 1) {
								// The item to update is found by LinkKey for contact links, by the
								// hierarchy key cell for parent or child links, and otherwise by
								// the code property that GetCodeDefProperty picks.
								if (collection is IParcelContactLinkCollection)
									item = FindByProperty(collection, "LinkKey", GetGridCell(rows[0], "LinkKey") as string);
								else
									if (collection is IParcelHierarchyCollection) {
										if (property.Equals("ParcelParents"))
											result = collection.FindByKey(rows[0].Cells["gc_k_ParentHierarchyKey"].Value,
												out item);
										else
											if (property.Equals("ParcelChildren"))
												result = collection.FindByKey(rows[0].Cells["gc_k_ChildHierarchyKey"].Value,
													out item);
									}
									else
										item = FindComponentByCodeInGridRow(rows[0], collection);
								// When no item matches, nothing is bound, saved or refreshed.
								if (result.IsSuccess && item !=null) {
									result += BindGridRowsToComponent(gs, ref item);
									if(bUpdateDB) result += UpdateTransaction(boMain, item);
									gs.Refresh(true);
								}
							}
						}
						else
							if (gs.DeletedKeys.Count > 0) {
								ArrayList array = gs.DeletedKeys;
								if (array.Count > 0) {
									// Only the first deleted key is looked up; the item is removed
									// from memory before the optional database delete.
									result = collection.FindByKey(array[0], out item);
									if (item !=null) {
										result += collection.Remove(item);
										if(bUpdateDB) result += DeleteTransaction(boMain, item);
									}
								}
							}
				}
			}
			return result;
		}
		#endregion
		#region grid binding
		/// <summary>
		/// Returns null when the collection type has no code property or no cell is bound to that
		/// property.
		/// </summary>
		public static IComponent FindComponentByCodeInGridRow(GridState.GridRow gridrow, IComponentCollection collection) {
			IComponent item = null;
			string sProperty = GetCodeDefProperty(collection);
			if (sProperty.Length > 0) {
				item = FindByProperty(collection,sProperty,GetGridCell(gridrow, sProperty) as string);
			}
			return item;
		}
		/// <summary>
		/// Maps each known child collection type to the property path that holds its code; any
		/// other type gets an empty string, which FindComponentByCodeInGridRow treats as no lookup.
		/// </summary>
		public static string GetCodeDefProperty(IComponentCollection collection) {
			string property = "";
			if (collection is IParcelEasementCollection || collection is IParcelLogCollection || collection is IParcelNoticeCollection)
				property = "Type.Code";
			else if (collection is IParcelDistrictCollection)
				property = "District.Code";
			else if (collection is IParcelLandUseCollection)
				property = "LandUseType.Code";
			else if (collection is IParcelZoneCollection)
				property = "Zoning.Code";
			return property;
		}
		/// <summary>
		/// Returns the first item whose property value, converted with ToString, equals sValue
		/// exactly; a null sValue or a null property value never matches.
		/// </summary>
		public static IComponent FindByProperty(IComponentCollection collection, string sProperty, string sValue) {
			IComponent item = null;
			if (sValue != null) {
				object o;
				foreach (IComponent tempitem in collection) {
					o = tempitem.GetProperty(sProperty);
					if (o != null && o.ToString().Equals(sValue)) {
						item = tempitem;
						break;
					}
				}
			}
			return item;
		}
		/// <summary>
		/// Copies the cells of a lien grid row onto the lien; the parcel viewer and the create
		/// screen show the same lien grid.
		/// </summary>
		public static void BindGridRowToLien(IParcelLien objParcelLien, GridState.GridRow objGridRow) {
			// Each cell must hold a value of exactly the cast type; unboxing null into a DateTime
			// or decimal throws.
			objParcelLien.FilingNumber = (string)objGridRow.Cells["alvtFilingNum"].Value;
			objParcelLien.FilingStatus.Code = (string)objGridRow.Cells["alvtFilingStatus"].Value;
			objParcelLien.FilingType.Code = (string)objGridRow.Cells["alvtFilingType"].Value;
			objParcelLien.FiledLocation = (string)objGridRow.Cells["alvtFiledLocation"].Value;
			objParcelLien.FiledBy.EmployeeID = (string)objGridRow.Cells["alvtFiledBy"].Value;
			objParcelLien.FiledDateTime = (DateTime)objGridRow.Cells["alvtFiledDTTM"].Value;
			objParcelLien.Amount = (decimal)objGridRow.Cells["alvtAmount"].Value;
			objParcelLien.Grantee = (string)objGridRow.Cells["alvtGrantee"].Value;
			objParcelLien.Grantor = (string)objGridRow.Cells["alvtGrantor"].Value;
			objParcelLien.Resolution.Code = (string)objGridRow.Cells["alvtResolution"].Value;
			objParcelLien.ResolvedDateTime = (DateTime)objGridRow.Cells["alvtResolvedDTTM"].Value;
			objParcelLien.ResolvedBy.EmployeeID = (string)objGridRow.Cells["alvtResolvedBy"].Value;
			objParcelLien.UpdatedDateTime = (DateTime)objGridRow.Cells["alvtUpdatedDTTM"].Value;
			objParcelLien.HoldNumber = (string)objGridRow.Cells["alvtHoldNum"].Value;
			objParcelLien.ServiceAuthorizedBy = (string)objGridRow.Cells["alvtServiceAuth"].Value;
			objParcelLien.Comments = (string)objGridRow.Cells["alvtComments"].Value;
		}
		#endregion
		#region database operations
		/// <summary>
		/// Adds details records
		/// </summary>
		public static Result AddTransaction(IComponent boMain, IComponent boItem) {
			// The child is added only when the inquiry of the main object finds a record. The
			// child's parcel key is set from the main object's ParcelKey, through
			// ParcelKey.ParcelKey for logs and Parcel.ParcelKey for other non-hierarchy items;
			// hierarchy links got their parcels in FromGrid.
			Result result = boMain.Inquire();
			if (result.IsSuccess && !result.IsNoDataFound) {
				if(boItem is IParcelLog)
					result = boItem.SetProperty("ParcelKey.ParcelKey", boMain.GetProperty("ParcelKey"));
				else if (!(boItem is IParcelHierarchy))
					result = boItem.SetProperty("Parcel.ParcelKey", boMain.GetProperty("ParcelKey"));
				result += AddTransaction(boItem);
			}
			return result;
		}
		public static Result UpdateTransaction(IComponent boMain, IComponent boItem) {
			// Uses the same inquire check as AddTransaction, but leaves the child's keys as they
			// were bound.
			Result result = boMain.Inquire();
			if (result.IsSuccess && !result.IsNoDataFound)
				result = UpdateTransaction(boItem);
			return result;
		}
		public static Result DeleteTransaction(IComponent boMain, IComponent boItem) {
			Result result = boMain.Inquire();
			if (result.IsSuccess && !result.IsNoDataFound)
				result = DeleteTransaction(boItem);
			return result;
		}
		public static Result AddTransaction(IComponent boItem) {
			// Commit runs only when both the begin and the operation succeed; otherwise rollback
			// runs, even if BeginTransaction itself failed. Commit and rollback outcomes are not
			// added to the returned result.
			Result result = boItem.BeginTransaction();
			if (result.IsSuccess)
				result = boItem.Add();
			if (result.IsSuccess)
				boItem.CommitTransaction();
			else
				boItem.RollBackTransaction();
			return result;
		}
		public static Result UpdateTransaction(IComponent boItem) {
			Result result = boItem.BeginTransaction();
			if (result.IsSuccess)
				result = boItem.Update();
			if (result.IsSuccess)
				boItem.CommitTransaction();
			else
				boItem.RollBackTransaction();
			return result;
		}
		public static Result DeleteTransaction(IComponent boItem) {
			Result result = boItem.BeginTransaction();
			if (result.IsSuccess)
				result = boItem.Delete();
			if (result.IsSuccess)
				boItem.CommitTransaction();
			else
				boItem.RollBackTransaction();
			return result;
		}
		#endregion
		#region utility functions
		/// <summary>
		/// Accepts a string, parsed with int.Parse, which throws on non-numeric text, or a boxed
		/// int; any other type goes through an unboxing cast to int.
		/// </summary>
		public static int ParseKey(object key) {
			int objectkey;
			if (key.GetType() == typeof(string))
				objectkey = int.Parse((string) key);
			else if (key.GetType() == typeof(int))
				objectkey = (int) key;
			else
				objectkey = (int) key;
			return objectkey;
		}
		/// <summary>
		/// Returns the value of the first cell whose column Bind exactly matches sBind, or null;
		/// cells whose column has no ID are skipped.
		/// </summary>
		public static object GetGridCell(GridState.GridRow gridrow, string sBind) {
			object o = null;
			foreach (GridState.GridCell cell in gridrow.Cells) {
				if (cell.Column.ID != null) {
					if (cell.Column.Bind.CompareTo(sBind) == 0) {
						o = cell.Value;
						break;
					}
				}
			}
			return o;
		}

		#endregion
	}
}
