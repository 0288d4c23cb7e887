// Stand-in for the Facebook Unity SDK (namespace Facebook.Unity): Init marks the SDK initialised
// and calls back at once; ActivateApp only logs.
namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            UnityEngine.Debug.Log("Facebook: Init");
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void ActivateApp()
        {
            UnityEngine.Debug.Log("Facebook: ActivateApp");
        }
    }
}
