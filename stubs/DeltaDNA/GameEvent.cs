// Stand-in for the deltaDNA SDK's GameEvent, Transaction and Product: an event keeps its name and parameters.
using System.Collections.Generic;

namespace DeltaDNA
{
	public class GameEvent
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public string Name { get; private set; }

		public GameEvent(string name)
		{
			Name = name;
		}

		public GameEvent AddParam(string key, object value)
		{
			parameters[key] = value;
			return this;
		}

		public Dictionary<string, object> GetParams()
		{
			return parameters;
		}
	}

	public class Transaction : GameEvent
	{
		public Transaction(string name, string type, Product productsReceived, Product productsSpent) : base("transaction")
		{
			AddParam("transactionName", name);
			AddParam("transactionType", type);
			AddParam("productsReceived", productsReceived);
			AddParam("productsSpent", productsSpent);
		}

		public Transaction SetProductId(string productId)
		{
			AddParam("productID", productId);
			return this;
		}
	}

	public class Product
	{
		readonly List<object> items = new List<object>();
		object realCurrency;

		public Product AddItem(string name, string type, int amount)
		{
			items.Add(new Dictionary<string, object> { { "itemName", name }, { "itemType", type }, { "itemAmount", amount } });
			return this;
		}

		public Product SetRealCurrency(string type, int amount)
		{
			realCurrency = new Dictionary<string, object> { { "realCurrencyType", type }, { "realCurrencyAmount", amount } };
			return this;
		}

		// The amount in the currency's minor unit (cents for USD, the one currency the game sends).
		public static int ConvertCurrency(string code, decimal value)
		{
			return (int)decimal.Round(value * 100m);
		}
	}
}
