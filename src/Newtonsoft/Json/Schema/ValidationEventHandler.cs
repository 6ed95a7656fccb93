/*
 * Callback receiving schema validation events with the sender and ValidationEventArgs.
 */
namespace Newtonsoft.Json.Schema
{
	public delegate void ValidationEventHandler(object sender, ValidationEventArgs e);
}
