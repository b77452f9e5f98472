using UnityEngine;

namespace DoodleRunner
{
    /// <summary>
    /// The ad SDK's Java side sends its messages by name to the GameObject called BDGameObject, so
    /// it is made once and kept across scene loads.
    /// </summary>
    public class BDGameObject : MonoBehaviour
    {
        private static BDGameObject _instance;

        public static BDGameObject Instance()
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("BDGameObject");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<BDGameObject>();
            }

            return _instance;
        }

        public void OnRewardVideoComplete(string msg)
        {
            BaiDuSDK.AdRewardSuccessCallback?.Invoke(msg);
        }
    }
}
