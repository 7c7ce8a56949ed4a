using System;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;

namespace Welririx.Property
{
	/// <summary>
	/// Summary description for ParcelBrowserDetailApplet.
	/// </summary>
	public class ParcelBrowserDetailApplet : Welririx.UI.Web.BrowserDetailApplet
	{
		/// <summary>
		/// The struct only exposes constant names and codes, so each applet can hold its own copy.
		/// </summary>
		private ParcelAppletInfo Info = new ParcelAppletInfo();
		/// The path and name of the UI page for the detail panel of the browser
		protected override string PageUrl {get {return PagePath + "/ParcelBrowserDetailPanel.ascx";}}

		/// <summary>
		/// Called when the component is being initialized, regardless of "Mode"
		/// </summary>
		protected override Result SetDefaultValues()
		{
			// The parcel component is only registered if base setup succeeded; LoadParcel and
			// ReturnFromChild look it up by Bind_Parcel.
			Result res = base.SetDefaultValues ();

			// set up an array of actual components dereferenced "by name"
			// make them accessible through CompList[<name>] e.g.
			if (res.IsSuccess)
				CompList.Add(Info.Moniker_Parcel, Info.Bind_Parcel);

			return res;
		}

		/// <summary>
		/// Fill the component from the page
		/// </summary>
		protected override Result RetrieveStateSettings()
		{
			Result res = base.RetrieveStateSettings();

			return res;
		}

		/// <summary>
		/// Save the component to the page
		/// </summary>
		/// <remarks>
		/// Called whenever the applet needs to display its state. The 'final' flag
		/// is set in the situation where the state is not inconsistent with the server
		/// (as in a postback)
		/// </remarks>
		protected override void SaveStateSettings(bool final)
		{
			base.SaveStateSettings (final);
		}

		/// <summary>
		/// Accepts either an int parcel key or an IParcel object. Keys of 1 or less load nothing,
		/// so the view opens empty.
		/// </summary>
		public override Result InitViewEx (object key, string strUccControl)
		{
			Result res = Result.Success;

			if (key != null)
			{
				if(key is int)
				{
					if((int)key > 1)
						res = LoadParcel((int)key);
				}
				else
				{
					int nParcelKey;
					try
					{
						// If the key is not an IParcel or its ParcelKey cannot be read, the
						// exception is caught and the key is set to 0, which skips loading.
						nParcelKey = ((Welririx.Property.IParcel)key).ParcelKey;
					}
					catch(System.Exception)
					{
						nParcelKey = 0;
					}
					if( res.IsSuccess && nParcelKey > 1)
						res = LoadParcel(nParcelKey);
				}
			}
			// The base result replaces the result from LoadParcel, so a load result is not passed
			// back to the caller.
			res = base.InitViewEx (key, strUccControl);
			return res;
		}

		private Result LoadParcel(int nParcelKey)
		{
			Result res = Result.Success;
			// The parcel component must already be registered by SetDefaultValues, or this cast
			// fails.
			IParcel oParcel = (IParcel)(CompList.GetByID(Info.Bind_Parcel));

			oParcel.ParcelKey = nParcelKey;
			oParcel.LoadByKey();
			
			return res;
		}

		public Result OpenInfoViewer()
		{
			Result res = Result.Success;
			// Passes the primary key of whichever parcel is loaded at the moment.
			int nParcelKey = (int)CompList.GetByID(Info.Bind_Parcel).PrimaryKey;
			res = CallChildApplet("Welririx.Property.ParcelViewerApplet", 
								  new Welririx.UI.Web.Events.EventDelegate(ReturnFromChild),
								  "Open Parcel", nParcelKey);
			return res;
		}

		public virtual Result OnContactZoom(int key)
		{
			Result res = Result.Success;

			res = CallChildApplet("Welririx.Core.IdentityBrowserApplet", new Welririx.UI.Web.Events.EventDelegate(ReturnFromChild),
				"Contact", key.ToString());
			return res;
		}	

		/// <summary>
		/// Runs after a child viewer returns. The parcel is reloaded and the contact grid refreshed
		/// so that changes made in the child show up.
		/// </summary>
		public Result ReturnFromChild (params object[] parameters)
		{
			Result res = Result.Success;

			//Reload the parcel to get any updates
			res = CompList.GetByID(Info.Bind_Parcel).LoadByID();
			// Results are joined with += so a failed grid refresh still shows up alongside the
			// reload result.
			res += ((GridState)GetControlValueContaining("gridParcelContactLinks")).Refresh(true);
			return res;
		}
	}
}
