/*
 * Lists the JSON keys used for event reporting: API credential key names, event entries with name,
 * type, numeric value, text value and attributes, in-app purchase details, campaign and session
 * data, several user id fields, and keys for push tokens, logs, game sync and churn details. Every
 * member is a string constant, with no behaviour.
 */
namespace RensaVo{
	public class STEventKeys
	{
		//Request keys
		public const string kEVENT_API_KEY											= "api_key";
		public const string kEVENT_SECRET_KEY										= "api_secret";
		public const string kEVENTKEY_TOKEN											= "token";//different key name
		public const string kEVENTKEY_EVENTS										= "events";
		public const string kEVENTKEY_EVENT_NAME									= "name";
		public const string kEVENTKEY_EVENT_TYPE									= "type";
		/// <summary>
		/// An event's numeric and text values use separate keys, val_i and val_s, and its
		/// attributes go under attr.
		/// </summary>
		public const string kEVENTKEY_EVENT_NUMERIC_VALUE							= "val_i";
		public const string kEVENTKEY_EVENT_TEXT_VALUE								= "val_s";
		public const string kEVENTKEY_EVENT_ATTRIBUTES							= "attr";

		//IAP Purchase event keys
		public const string kEVENTKEY_IAP_PURCHASES                               = "purchases";
		public const string kEVENTKEY_IAP_PRODUCT_ID                              = "pack_id";
		public const string kEVENTKEY_IAP_PRODUCT_NAME                            = "pack_name";
		public const string kEVENTKEY_IAP_PRODUCT_CURRENCYCODE                    = "cur";
		public const string kEVENTKEY_IAP_PRODUCT_COST                            = "cost";
		public const string kEVENTKEY_IAP_PRODUCT_QUANTITY                        = "quant";

		// Campaign event keys
		public const string kEVENTKEY_CAMPAIN_ID									= "c_id";
		public const string kEVENTKEY_CAMPAIN_EVENT_CID							= "campaign_id";
		public const string kEVENTKEY_SESSION										= "session";
		public const string kEVENTKEY_SESSION_LENGTH								= "length";


		//User Details
		public const string kEVENTKEY_USERDETAILS									= "details";
		public const string kEVENTKEY_GCID											= "gcid";
		public const string kEVENTKEY_FBID											= "fbid";
		public const string kEVENTKEY_IDFA											= "idfa";
		public const string kEVENTKEY_MONGOID										= "mid";
		public const string kEVENTKEY_IDFV											= "idfv";

		public const string kEVENTKEY_CAMPAIN										= "campaign";
		public const string kEVENTKEY_ID											= "id";
		public const string kEVENT_CAMPAIN_WHAT									= "what";
		public const string kEVENT_CAMPAIN_ABTEST_ID								= "ab_test";
		public const string kEVENTKEY_PUSHTOKEN									= "push_token";
		public const string kEVENTKEY_LOGS											= "logs";
		public const string kEVENTKEY_GAMESYNC_OLDID								= "old_id";//different key name
		public const string kEVENTKEY_CHURN_DETAILS								= "churn_details";
	}
}
