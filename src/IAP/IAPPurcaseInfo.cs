/*
 * Wraps a Unity IAP purchase event and works out which catalog item it paid for. It first looks
 * for an IAP card in game settings whose ActiveID equals the product id, then falls back to the
 * active special offer if that offer is a valid IAP with the same id. It records that item's
 * configured USD price. The other properties read through to the purchased Product for currency,
 * local price, transaction id and receipt data. Android receipt parsing is a chain: the receipt is
 * deserialized, its "Payload" string is deserialized again, and the signature and json are read
 * from that. Every property needs purchaseEvent to be set, which FromPurchaseEvent does.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using MelleVel.Settings;
using MelleVel.SpecialOffers;
using MelleVel.Utils;

namespace MelleVel.IAP
{
    public class IAPPurcaseInfo
    {
        /// <summary>
        /// Stays 0 when the product id matches neither a card nor the active offer.
        /// </summary>
        public double priceUSD;

        public Settings.Elements.Cards.Global.GlobalIAPCardSetting purchasedCard;
        public SpecialOffer purchasedOffer;
        public PurchaseEventArgs purchaseEvent;

        public IAPPurcaseInfo()
        {

        }

        public string localCurrencyCode
        {
            get
            {
                return product.metadata.isoCurrencyCode;
            }
        }

        public double localCurrencyPrice
        {
            get
            {
                // The metadata price is a decimal and is widened to double here.
                return System.Convert.ToDouble(product.metadata.localizedPrice);
            }
        }

        public string productID
        {
            get
            {
                return product.definition.id;
            }
        }

        public Product product
        {
            get
            {
                return purchaseEvent.purchasedProduct;
            }
        }

        /// <summary>
        /// The card lookup takes precedence over the offer. If both miss, purchasedCard and
        /// purchasedOffer are null and priceUSD is 0.
        /// </summary>
        public static IAPPurcaseInfo FromPurchaseEvent(
            PurchaseEventArgs args,
            GameSettingsManager GameSettingsManager,
            SpecialOffersManager SpecialOffersManager
        )
        {
            IAPPurcaseInfo output = new IAPPurcaseInfo()
            {
                purchaseEvent = args,
                purchasedOffer = null,
                purchasedCard = null
            };

            // FirstOrDefault picks the first card when several share an ActiveID, and gives null
            // when none match.
            output.purchasedCard = GameSettingsManager.Setting.IAPCardSettingCollection.
                                    Where(c => c.ActiveID == output.productID).
                                    FirstOrDefault();

            if (output.purchasedCard != null)
            {
                //found iap gem card has been bought
                output.priceUSD = output.purchasedCard.IAPPrice;

            }
            else
            {
                //else maybe offers
                output.purchasedOffer = null;

                // The conditions are checked in order, so Value is only read after HasValidValue
                // is true.
                if (
                    SpecialOffersManager.ActiveSpecialOffer.HasValidValue &&
                    SpecialOffersManager.ActiveSpecialOffer.Value.IsValidIAP() &&
                    SpecialOffersManager.ActiveSpecialOffer.Value.ActiveID == output.productID
                )
                {
                    //has a special offer with same purchased ID
                    output.purchasedOffer = SpecialOffersManager.ActiveSpecialOffer.Value;
                    output.priceUSD = output.purchasedOffer.DefaultPrice;
                }
            }

            return output;
        }

        //Shared:
        public string androidOrderId
        {
            get
            {   
                return product.transactionID;
            }
        }

        //iOS ONLY
        public string iOSTransactionId
        {
            get
            {
                return product.transactionID;
            }
        }

        public string iOSReceiptBase64
        {
           get
            {
                // With no receipt there is nothing to parse, so the result is null rather than an
                // exception.
                if(!product.hasReceipt) {
                    return null;
                }
                //https://docs.unity3d.com/ScriptReference/Purchasing.Product-hasReceipt.html
                var dictionary = product.receipt.Deserialize<System.Collections.Generic.Dictionary<string, object>>();
                // The key check avoids a KeyNotFoundException when the receipt has no Payload
                // entry.
                if (dictionary.ContainsKey("Payload") && dictionary["Payload"] != null)
                {
                    return dictionary["Payload"].ToString();
                }
                return null;
            }
        }

        /// <summary>
        /// Deserializes the receipt on every access. Callers that read several Android fields parse
        /// it again each time.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, object> androidReceiptDictionary
        {
            get
            {
                if(!product.hasReceipt) {
                    return null;
                }
                //https://docs.unity3d.com/ScriptReference/Purchasing.Product-hasReceipt.html
                return product.receipt.Deserialize<System.Collections.Generic.Dictionary<string, object>>();
            }
        }

        /// <summary>
        /// The Payload value is itself serialized text, so it goes through a second Deserialize
        /// into a dictionary.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, object> androidPayloadDictionary
        {
            get
            {
                var receiptDict = androidReceiptDictionary;
                if (receiptDict != null && receiptDict.ContainsKey("Payload") && receiptDict["Payload"] != null)
                {
                    string payload = receiptDict["Payload"].ToString();
                    return payload.Deserialize<System.Collections.Generic.Dictionary<string, object>>();
                }
                return null;
            }
        }

        /// <summary>
        /// Returns an empty string, not null, when the payload or its "signature" entry is absent.
        /// </summary>
        public string androidSignature
        {
            get
            {
                var payloadDict = androidPayloadDictionary;
                if (payloadDict != null && payloadDict.ContainsKey("signature") && payloadDict["signature"] != null)
                {
                    return payloadDict["signature"].ToString();
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Like androidSignature, falls back to an empty string when there is no "json" entry.
        /// </summary>
        public string androidOrderJson
        {
            get
            {
                var payloadDict = androidPayloadDictionary;
                if (payloadDict != null && payloadDict.ContainsKey("json") && payloadDict["json"] != null)
                {
                    return payloadDict["json"].ToString();
                }
                return string.Empty;
            }
        }
    }
}
