/*
 * Flags in which All is Objects | Arrays, 3, while Auto is a separate bit, 4, not included in All.
 */
using System;

namespace Newtonsoft.Json
{
	[Flags]
	public enum TypeNameHandling
	{
		None = 0,
		Objects = 1,
		Arrays = 2,
		All = 3,
		Auto = 4
	}
}
