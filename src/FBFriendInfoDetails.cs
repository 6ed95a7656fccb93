/*
 * Plain holder pairing one Facebook friend's ID with their full name.
 */
using UnityEngine;

public class FBFriendInfoDetails  {

	public string mFullName;
	public string mFbID;

	public FBFriendInfoDetails(string id, string fullname) {
		mFbID = id;
		mFullName = fullname;
	}
}
