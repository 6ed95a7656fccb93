/*
 * Reasons Helpshift authentication can fail: the token is missing or invalid.
 */
using UnityEngine;

namespace Helpshift
{
	public enum HelpshiftAuthFailureReason
	{
		AUTH_TOKEN_NOT_PROVIDED,
		INVALID_AUTH_TOKEN
	}
}
