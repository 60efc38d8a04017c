// Stand-in for the Android runtime's Android.Runtime.ResourceIdManager: there are no Android
// resource ids to update off the device, so it does nothing.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
