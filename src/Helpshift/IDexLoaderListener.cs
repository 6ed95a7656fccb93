/*
 * Listener contract with a single callback, onDexLoaded, taking no arguments.
 */
using UnityEngine;
namespace Helpshift
{
	public interface IDexLoaderListener
	{
		void onDexLoaded();
	}
}
