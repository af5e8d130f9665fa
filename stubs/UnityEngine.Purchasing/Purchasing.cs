// Stands in for Unity IAP (UnityEngine.Purchasing and .Security): the product and purchase-event types.
// Nothing here buys anything; only a caller that builds a PurchaseEventArgs makes a purchase.
using System;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined,
		DuplicateTransaction,
		Unknown
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			this.type = type;
		}

		public string id { get; }

		public ProductType type { get; }
	}

	public class ProductMetadata
	{
		public ProductMetadata(string isoCurrencyCode, decimal localizedPrice)
		{
			this.isoCurrencyCode = isoCurrencyCode;
			this.localizedPrice = localizedPrice;
		}

		public string isoCurrencyCode { get; }

		public decimal localizedPrice { get; }
	}

	public class Product
	{
		/// <summary>
		/// Unity IAP keeps the Product constructor internal and lets the store fill it in, but this
		/// stub lets a caller build one with any receipt string.
		/// </summary>
		public Product(ProductDefinition definition, ProductMetadata metadata, string transactionID, string receipt)
		{
			this.definition = definition;
			this.metadata = metadata;
			this.transactionID = transactionID;
			this.receipt = receipt;
		}

		public ProductDefinition definition { get; }

		public ProductMetadata metadata { get; }

		public string transactionID { get; }

		public string receipt { get; }

		public bool hasReceipt
		{
			get { return !string.IsNullOrEmpty(receipt); }
		}
	}

	public class PurchaseEventArgs
	{
		/// <summary>
		/// This constructor is public here but internal in Unity IAP.
		/// </summary>
		public PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}

		public Product purchasedProduct { get; }
	}
}

namespace UnityEngine.Purchasing.Security
{
	public interface IPurchaseReceipt
	{
		string transactionID { get; }
		string productID { get; }
		DateTime purchaseDate { get; }
	}
}
