/*
 * Plain in-memory purchase receipt. Its transaction ID, product ID and purchase date are ordinary
 * settable properties that whoever creates the instance must fill in.
 */
using System;
using UnityEngine.Purchasing.Security;

namespace MelleVel.IAP
{
    public class EditorIPurchaseReceipt : IPurchaseReceipt
    {
        #region INTERFACE

        public string transactionID
        {
            get;
            set;
        }

        public string productID
        {
            get;
            set;
        }

        public DateTime purchaseDate
        {
            get;
            set;
        }

        #endregion
    }
}
