/*
 * Holds a request's outcome status and reply data for completion handlers.
 */
using System;

namespace RensaVo{
	public class STEServerResponse:IDisposable
	{
		public eSTEResponseStatus m_status;
		public object m_data;

		public STEServerResponse ()
		{
		}

		public void Dispose ()
		{
		}
	}

}
