/*
 * OptOut serializes members unless excluded; OptIn serializes only members marked for inclusion.
 */
namespace Newtonsoft.Json
{
	public enum MemberSerialization
	{
		OptOut,
		OptIn
	}
}
