namespace Newtonsoft.Json.ObservableSupport
{
	/// <summary>
	/// Describes the action that caused some property value to change.
	/// </summary>
	public enum NotifyCollectionChangedAction
	{
		/// <summary>
		/// An item was added to a collection.
		/// </summary>
		Add,
		/// <summary>
		/// An item was removed from a collection.
		/// </summary>
		Remove,
		/// <summary>
		/// An item was replaced in a collection.
		/// </summary>
		Replace,
		/// <summary>
		/// A item was moved within a collection.
		/// </summary>
		Move,
		/// <summary>
		/// The contents of a collection has been cleared or refreshed.
		/// </summary>
		Reset,
	}
}
