/*
 * Wraps a store purchase event together with a price taken from a catalogue product, and reads
 * receipt data from the purchased product on demand. Only Create sets the event and price, and the
 * remaining members derive from the event's purchased product. The receipt getters parse the
 * product's receipt text with ObjectUtil.Deserialize each time they are read. The Android getters
 * build on each other: the payload getter parses the receipt's Payload entry a second time, and
 * the signature and order JSON getters read fields from that result. Nothing is cached, so
 * repeated reads repeat all of this parsing.
 */
using MelleVel.Utils;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

#pragma warning disable 0067
namespace MelleVel.IAP
{
    public class IAPPurchaseInfo
    {
        /// <summary>
        /// Copied from the IAPProduct's DefaultPrice in Create; the purchase event itself is not
        /// consulted for this value.
        /// </summary>
        public double priceUSD
        {
            get;
            private set;
        }

        public string productID
        {
            get { return product.definition.id; }
        }

        public UnityEngine.Purchasing.Product product
        {
            get { return purchaseEvent.purchasedProduct; }
        }

        public PurchaseEventArgs purchaseEvent
        {
            get;
            protected set;
        }

        /// <summary>
        /// Any exception while building, such as a null Product argument when DefaultPrice is read,
        /// is swallowed and null is returned, so callers must check the result.
        /// </summary>
        public static IAPPurchaseInfo Create(PurchaseEventArgs PurchaseArgument, IAPProduct Product)
        {
            try
            {
                IAPPurchaseInfo info = new IAPPurchaseInfo();
                info.purchaseEvent = PurchaseArgument;
                info.priceUSD = Product.DefaultPrice;
                return info;
            }
            catch
            {
                // ignored
            }

            return null;
        }

        #region STORE_RECEIPT

        public string TransactionID { get { return product.transactionID; } }

        public string iOSReceiptBase64
        {
            get
            {
                if (!product.hasReceipt)
                {
                    return null;
                }

                // The receipt string is parsed into a dictionary on every read, and only its
                // Payload entry is returned, as text.
                IDictionary<string, object> receiptObj =
                    ObjectUtil.Deserialize<Dictionary<string, object>>(product.receipt);
                if (receiptObj.ContainsKey("Payload") && receiptObj["Payload"] != null)
                {
                    return receiptObj["Payload"].ToString();
                }

                return null;
            }
        }

        public Dictionary<string, object> androidReceiptDictionary
        {
            get
            {
                if (!product.hasReceipt)
                {
                    return null;
                }
                else
                {
                    return ObjectUtil.Deserialize<Dictionary<string, object>>(product.receipt);
                }
            }
        }

        public Dictionary<string, object> androidPayloadDictionary
        {
            get
            {
                Dictionary<string, object> receiptDict = androidReceiptDictionary;
                // The Payload value is itself serialized text, so it is deserialized a second time
                // to reach the inner fields.
                if (receiptDict != null && receiptDict.ContainsKey("Payload"))
                {
                    string payloadStr = receiptDict["Payload"].ToString();
                    return ObjectUtil.Deserialize<Dictionary<string, object>>(payloadStr);
                }

                return null;
            }
        }

        /// <summary>
        /// This is the signature information for validating the authenticity of the purchase.
        /// https://developer.android.com/google/play/billing/billing_reference.html#signature
        /// </summary>
        public string androidSignature
        {
            get
            {
                IDictionary<string, object> dict = this.androidPayloadDictionary;
                if (dict != null && dict.ContainsKey("signature") && dict["signature"] != null)
                {
                    return dict["signature"].ToString();
                }

                // Missing data yields an empty string here rather than null, unlike the iOS
                // receipt getter.
                return string.Empty;
            }
        }

        /// <summary>
        /// This is the original JSON string for signature verification.
        /// https://developer.android.com/google/play/billing/billing_reference.html#signature
        /// </summary>
        public string androidOrderJson
        {
            get
            {
                IDictionary<string, object> dict = this.androidPayloadDictionary;
                if (dict != null && dict.ContainsKey("json") && dict["json"] != null)
                {
                    return dict["json"].ToString();
                }

                return string.Empty;
            }
        }

        #endregion
    }
}
