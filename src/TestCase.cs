using System.Collections.Generic;
using UnityEngine;
using RensaVo;
 
public class TestCase : MonoBehaviour {

	void Start () {
		// Subscribe before Init so the completion callback cannot be missed.
		RensaVoEventsManager.OnSDKInitalizationComplete += OnSDKInitalizationComplete;
		RensaVoEventsManager.Instance.EnableServer(eSTEServerType.development_server);
		RensaVoEventsManager.Instance.EnableDebugLogs(true);
        // Initalise RensaVo SDK
		RensaVoEventsManager.Instance.Init("com.ExampleStudio.starchef", "YOUR_CLIENT_SECRET"); // put gameid and client secret to Init SDK 
	}
	
	/// <summary>
	/// call back after SDK initlaisation completed
	/// </summary>
	void OnSDKInitalizationComplete(bool success)
	{
		if(success)        // sdk initialise sucessfully
		{
            Debug.Log("RensaVo SDK Init Sucess");
            // send an event after 0.1 sec
            Invoke("SendAppEvents", 0.1f);
            // send an user event
            Invoke("SendUserEvent", 0.2f);
            // send an inapp event
            Invoke("SendInAppEvent", 0.3f);
        }
        else
        {
            Debug.Log("RensaVo SDK Not Initialized");
		}
	}

    void SendAppEvents()
    {
        // Six events: names initsuccess0 to initsuccess5, numeric values 1 to 6, key2 values 2,
        // 12, up to 52.
        for (int i = 0; i < 6; ++i)
        {
            STEvent mSTEvent = new STEvent();

            mSTEvent.eventName = "initsuccess" + i;     // events name
            mSTEvent.textValue = "sucess" + i;          // its string value
            mSTEvent.numericValue = 1 + i;              // its numeric value

            Dictionary<string, object> dict = new Dictionary<string, object>();
            // Suffixing each key with the index gives every event distinct attribute keys.
            dict["key1" + i] = "val1" + i;
            dict["key2" + i] = 2 + 10 * i;
            dict["key3" + i] = "val3" + i;

            mSTEvent.attributes = dict;
            RensaVoEventsManager.Instance.SendEvent(mSTEvent);    // send event to server
        }
    }

    void SendUserEvent()
    {
        STEUserEvent lUser = new STEUserEvent();
        lUser.gcID = "gc1234567890";
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["l"] = 1;
        dict["cash"] = 840;
        lUser.details = dict;
        RensaVoEventsManager.Instance.SendUserEvent(lUser); // Send user events to server
    }

    void SendInAppEvent()
    {
        STEInAppEvent m_STEinappEvent = new STEInAppEvent();
        m_STEinappEvent.eventName = "iap_purchased";      // event type 
        m_STEinappEvent.productCost =1.99f;               // Iap cost whichver player purchased
        m_STEinappEvent.currencyCode = "USD";             // currency type of cost
        m_STEinappEvent.productID = "cash_pack_1";        // Item name which player purchased
        RensaVoEventsManager.Instance.SendInAppEvent(m_STEinappEvent);  // Send inApp events to server
    }
}
