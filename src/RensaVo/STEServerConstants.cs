/*
 * Collects the fixed strings the request code sends: three selectable server base addresses, the
 * two POST form field names, the JSON keys for the common device block and the message payload,
 * keys for configs, events and settings, and two integer status codes. Every member is a
 * compile-time constant, so code that uses them embeds the values and needs a rebuild after any
 * change.
 */
using UnityEngine;
namespace RensaVo{
	public class STEServerConstants
	{
		//Your server URLS
		public const string kSTEServerLiveServer			= "https://live.example/clientside_php/common.php";
		/// <summary>
		/// SetServerType in STEServerInterface picks one of these three base addresses, and the
		/// live one is its starting value.
		/// </summary>
		public const string kSTEServerStageServer		    = "http://stage.example/robinhood/clientside_php/common.php";
		public const string kSTEDevelopmentServer			= "http://dev.example/robinhood/clientside_php/common.php";


        /// <summary>
        /// STEServerInterface uses this and kSTEServerData as the names of the two POST form
        /// fields. They hold the same strings as kREQUESTKEY_MESSAGE_TYPE and kREQUESTKEY_DATA but
        /// are separate constants, so editing one pair leaves the other unchanged.
        /// </summary>
        public const string kSTEServerMessgeType			= "message_type";
		public const string kSTEServerData					= "data";
        
		//Server Request Keys
		public const string kREQUESTKEY_MESSAGE_TYPE		                    = "message_type";
		public const string kREQUESTKEY_MESSAGE_STATUS		                    = "status";
		/// <summary>
		/// Wraps the device block from GetCommonData. That block fills version, lan, device_id,
		/// appname, platform, system_version, device_model, device_name, sdk_ver and timestamp on
		/// every request, adds g_lan when a game language is set, and adds compression when
		/// requested.
		/// </summary>
		public const string kREQUESTKEY_MESSAGE_COMMON		                    = "common";
		public const string kREQUESTKEY_APP_VERSION			                 = "version";//1
		public const string kREQUESTKEY_DEVICE_LANGUAGE	                      = "lan";
		public const string kREQUESTKEY_DEVICE_TIMESTAMP	                     = "timestamp";
		public const string kREQUESTKEY_DEVICE_UNIQUE_ID	                     = "device_id";//2
		public const string kREQUESTKEY_GAME_UNIQUE_ID				          = "game_id";//3
		public const string kREQUESTKEY_APP_NAME				               = "appname";//4
		public const string kREQUESTKEY_DEVICE_TOKEN		                     = "devicetoken";//5
		public const string kREQUESTKEY_DEVICE_NAME						       = "device_name";//6
		public const string kREQUESTKEY_DEVICE_MODEL					           = "device_model";//7
		public const string kREQUESTKEY_DEVICE_SYSTEM_VER	                     = "system_version";//8
		public const string kREQUESTKEY_DEVICE_TYPE						       = "device_type";//9
		public const string kREQUESTKEY_PLATFORM						       = "platform";
		public const string kREQUESTKEY_SDK_VER							       = "sdk_ver";//10
		public const string kREQUESTKEY_GAMELANGUAGE					       = "g_lan";
		public const string kREQUESTKEY_STORE_ID						       = "store_id";

		/// <summary>
		/// The caller's payload sits under this key, beside common, in the request body that
		/// STEServerInterface builds, and the key is left out when there is no payload.
		/// </summary>
		public const string kREQUESTKEY_MESSAGE_DATA		                     = "message_data";
		public const string kREQUESTKEY_DATA				                        = "data";
		
		public const string kREQUESTKEY_USER_ID				                   = "user_id";
		public const string kREQUESTKEY_COMPRESSION			                   = "compression";
		public const string kREQUESTKEY_TOKEN				                       = "token";
		public const string kREQUESTKEY_FINGERPRINT			                   = "fingerprint";
		public const string kREQUESTKEY_REQUIRED_CONFIGS	                     = "required_configs";
		public const string kREQUESTKEY_NEED_FINGER_PRINTS	                   = "need_fingerprint";
		public const string kREQUESTKEY_SHOULD_LOG			                    = "should_log";

		public const string kREQUESTKEY_GAMECONFIGS			                   = "game_config";
		public const string kREQUESTKEY_CONFIG_EVENTS		                     = "events";
		public const string kREQUESTKEY_BLOCKED_EVENTS		                    = "blocked";
		public const string kREQUESTKEY_TRIGGERED_EVENTS	                     = "triggers";
		public const string kREQUESTKEY_CONFIG_SETTINGS		                    = "settings";
		public const string kREQUESTKEY_SETTINGS_CACHE_COUNT                  = "cache_count";

		public const string kREQUESTKEY_SERVERLOGS_COUNT	                     = "log_count";

		/// <summary>
		/// These two are the only integer members here; every other constant is a string.
		/// </summary>
		public const int kREQUESTKEY_STATUS_SUCCESS		                       = 301;
		public const int kREQUESTKEY_STATUS_FAILUE			                     = 302;

	}
}
