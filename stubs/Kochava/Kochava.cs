// Stand-in for the install-attribution tracker that IapManager.cs sends purchase events to:
// each event is printed with what it was given.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Kochava
{
    public enum EventType { Purchase }

    public class Event
    {
        public readonly EventType type;
        public float price;
        public string currency;
        public string name;
        public string itemAddedFrom;
        private readonly Dictionary<string, string> customValues = new Dictionary<string, string>();
        private string receiptData;
        private string receiptSignature;

        public Event(EventType type)
        {
            this.type = type;
        }

        public void SetCustomValue(string key, string value)
        {
            customValues[key] = value;
        }

        public void setReceiptFromGooglePlayStore(string signedData, string signature)
        {
            receiptData = signedData;
            receiptSignature = signature;
        }

        public override string ToString()
        {
            var parts = new List<string> { "name=" + name, "price=" + price.ToString(System.Globalization.CultureInfo.InvariantCulture), "currency=" + currency, "itemAddedFrom=" + itemAddedFrom };
            parts.AddRange(customValues.Select(p => p.Key + "=" + p.Value));
            if (receiptData != null)
            {
                parts.Add("receipt=" + receiptData.Length + " chars, signature=" + (receiptSignature ?? "").Length + " chars");
            }
            return type + " {" + string.Join(", ", parts) + "}";
        }
    }

    public static class Tracker
    {
        /// <summary>
        /// Only prints the event; the real tracker sends it to the attribution service.
        /// </summary>
        public static void SendEvent(Event trackerEvent)
        {
            Debug.Log("Tracker: " + trackerEvent);
        }
    }
}
