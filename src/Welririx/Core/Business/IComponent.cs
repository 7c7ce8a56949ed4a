using System.Collections;

namespace Welririx.Core.Business
{
	/// <summary>
	/// A component that can be read from the store.
	/// </summary>
	public interface IReadOnlyComponent
	{
		Result Load();
	}

	/// <summary>
	/// A business object: its properties are reached by dotted paths, and it is read and written
	/// through the signed-in user's data provider.
	/// </summary>
	public interface IComponent : IReadOnlyComponent
	{
		Result SetProperty(string path, object value);
		object GetProperty(string path);
		Result LoadByID();
		object PrimaryKey { get; }
		Result Inquire();
		Result BeginTransaction();
		Result CommitTransaction();
		Result RollBackTransaction();
		Result Add();
		Result Update();
		Result Delete();
		bool IsLoaded { get; }
		Result LinkToParent(Component parent, bool b);
		SchemaTable GetTheSchemaTable();
	}

	/// <summary>
	/// The child rows of a component, loaded from the rows that point back at their parent.
	/// </summary>
	public interface IComponentCollection : IEnumerable
	{
		IComponent NewChild();
		Result Remove(IComponent item);
		Result FindByKey(object key, out IComponent item);
	}

	/// <summary>
	/// A code value (type, status, district, …) held in the code table.
	/// </summary>
	public interface IComponentCode
	{
		string Code { get; set; }
	}

	public interface IEnhancedComponent : IComponent
	{
		T GetProperty<T>(string name);
	}

	public interface IEnhancedComponentCollection : IComponentCollection
	{
	}
}
