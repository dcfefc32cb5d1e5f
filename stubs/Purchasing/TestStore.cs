// Test-only switches of the billing stand-in (StandInStore). Nothing in the app or the host may
// call these: the store stays unpaid unless a test approves a purchase itself.
namespace UnityEngine.Purchasing
{
    public static class TestStore
    {
        /// <summary>The next InitiatePurchase is paid and completes through ProcessPurchase.</summary>
        public static void ApproveNextPurchase()
        {
            StandInStore.approveNext = true;
        }

        /// <summary>Forgets every owned product, any approval not used yet and any answer not given yet.</summary>
        public static void Reset()
        {
            StandInStore.Reset();
        }
    }
}
