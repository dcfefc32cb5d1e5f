// Stand-in for the store's receipt check used by IapManager.cs. No store keys exist here (the
// tangles give none), so Google Play and Apple receipts cannot be verified and are refused; a
// receipt of any other store is not the validator's to check (StoreNotSupportedException, which
// IapManager.cs leaves to the store itself).
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }

    /// <summary>A kind of refusal: IapManager.cs catches it before IAPSecurityException in
    /// ReceiptIsValid, and its ProcessPurchase catches only IAPSecurityException around Validate.</summary>
    public class StoreNotSupportedException : IAPSecurityException
    {
        public StoreNotSupportedException(string message) : base(message) { }
    }

    public interface IPurchaseReceipt
    {
        string productID { get; }
        DateTime purchaseDate { get; }
        string transactionID { get; }
    }

    public static class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }

    public static class AppleTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }

    public class CrossPlatformValidator
    {
        private readonly byte[] googlePublicKey;
        private readonly byte[] appleRootCert;
        private readonly string appId;

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appId)
        {
            this.googlePublicKey = googlePublicKey;
            this.appleRootCert = appleRootCert;
            this.appId = appId;
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            var receipt = MiniJson.JsonDecode(unityIAPReceipt) as Dictionary<string, object>;
            object store;
            if (receipt == null || !receipt.TryGetValue("Store", out store) || !(store is string))
            {
                throw new IAPSecurityException("Validator: not a store receipt");
            }
            switch ((string)store)
            {
                case GooglePlay.Name:
                    throw new IAPSecurityException(Refusal("Google Play public key", googlePublicKey));
                case AppleAppStore.Name:
                    throw new IAPSecurityException(Refusal("Apple root certificate", appleRootCert));
                default:
                    throw new StoreNotSupportedException("Validator: receipts of " + store + " are not checked here");
            }
        }

        /// <summary>Signatures cannot be checked here: without a key there is nothing to check against,
        /// and with one there is no store signature to trust for this app.</summary>
        private string Refusal(string keyName, byte[] key)
        {
            return key == null || key.Length == 0
                ? "Validator: no " + keyName + ", receipt refused"
                : "Validator: cannot verify receipts for " + appId + " here, receipt refused";
        }
    }
}
