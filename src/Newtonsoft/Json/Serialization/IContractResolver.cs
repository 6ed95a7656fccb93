/*
 * Maps a .NET Type to the JsonContract that drives its serialization.
 */
using System;

namespace Newtonsoft.Json.Serialization
{
	public interface IContractResolver
	{
		JsonContract ResolveContract(Type type);
	}
}
