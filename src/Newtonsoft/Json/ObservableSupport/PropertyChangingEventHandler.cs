namespace Newtonsoft.Json.ObservableSupport
{
	/// <summary>
	/// Represents the method that will handle the <see cref="INotifyPropertyChanging.PropertyChanging"/> event.
	/// </summary>
	public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
}
