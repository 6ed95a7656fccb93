/*
 * Plain data holders for RensaVo analytics: a general event with name, type, numeric and text
 * values and attributes; an in-app purchase event; and a user record with identifiers and a
 * details dictionary.
 */
using System.Collections.Generic;

namespace RensaVo
{
    public class STEvent
    {
        public string eventName;
        public STEventType evenType;
        public double numericValue;
        public string textValue;
        public Dictionary<string, object> attributes;
    }

    public class STEInAppEvent
    {
        public string eventName;
        public string productID;
        public string currencyCode;
        public string productName;
        public double productCost;
        public int productQuanity;
    }

    public class STEUserEvent
    {
        public string gcID;
        public string fbID;
        public string mongoID;
        public string idfa;
        public string idfv;
        public Dictionary<string, object> details;
    }
}
