namespace Newtonsoft.Json.ObservableSupport
{
	/// <summary>
	/// 	Represents the method that will handle an <see cref="System.ComponentModel.BindingList{T}.AddingNew"/> event.
	/// </summary>
	public delegate void AddingNewEventHandler(object sender, AddingNewEventArgs e);
}
