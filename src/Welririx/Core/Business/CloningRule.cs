using System.Collections;
using System.Collections.Generic;

namespace Welririx.Core.Business
{
	/// <summary>
	/// Called for each copied record of a child collection: the original parent, the copy and
	/// the cloned parent.
	/// </summary>
	public delegate Result CloneEventHandler(IComponent original, IComponent record, IComponent clone);

	/// <summary>
	/// Names what a clone copies: the rule of the cloned component holds one child rule per
	/// collection property to copy. A child rule's handler is called for each copied record,
	/// and its list collects those records.
	/// </summary>
	public class CloningRule
	{
		#region Fields
		internal readonly string Name;
		internal readonly CloneEventHandler Handler;
		internal readonly ArrayList Records;
		internal readonly List<CloningRule> Children = new List<CloningRule>();
		#endregion

		#region Constructors
		public CloningRule(string name) : this(name, null, null)
		{
		}

		public CloningRule(string name, CloneEventHandler handler, ArrayList records)
		{
			Name = name;
			Handler = handler;
			Records = records;
		}
		#endregion

		public Result AddChildCloningRule(CloningRule rule)
		{
			Children.Add(rule);
			return Result.Success;
		}
	}
}
