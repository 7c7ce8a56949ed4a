namespace Welririx.Core
{
	/// <summary>
	/// Describes one side of a link screen: how its grid shows and keys the items, which popup
	/// adds items and which link property the side fills.
	/// </summary>
	public class LinkInfo
	{
		public string GridTextBind;
		public string LinkBind;
		public string PopupAppletMoniker;
		public object[] PopupArguments;
		public object Comparer;
		public string Title;
		public string PrimaryKey;
	}

	/// <summary>
	/// Marks the comparer of a link side; the side compares items through the comparer's
	/// IEqualityComparer of IComponent.
	/// </summary>
	public interface ILinkComparer
	{
	}
}
