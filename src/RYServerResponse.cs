/*
 * Carries a response status and an untyped data payload, set together through the constructor.
 */
using System;
using Almevia;

public class RYServerResponse : IDisposable {
	public eResponseStatus 			m_status;
	public System.Object 			m_data;

	public RYServerResponse(eResponseStatus inStatus, System.Object inData) {
		m_status = inStatus;
		m_data = inData;
	}

	public void Dispose() {

	}
}
