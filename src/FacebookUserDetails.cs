/*
 * Plain holder for a Facebook user's name, ID, gender and email.
 */
using UnityEngine;

public class FacebookUserDetails {
	//User details
	public string mFirstName;
	public string mLastName;
	public string mFbID;
	public string mGender;
	public string mEmail;
}
