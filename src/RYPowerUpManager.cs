/*
 * Declares a disposable class with a public constructor and empty Dispose.
 */
using UnityEngine;

public class RYPowerUpManager  : System.IDisposable{

	private RYPowerUpManager mng;

	public RYPowerUpManager()
	{

	}
	#region IDisposable implementation
	public void Dispose ()
	{
		
	}
	#endregion


	
}
