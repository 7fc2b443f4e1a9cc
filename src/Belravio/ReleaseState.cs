using System.Runtime.InteropServices;
using UnityEngine;

namespace Belravio
{
    public static class ReleaseState
    {
        [DllImport("__Internal")]
        private static extern bool _mgc_isReleasedApp();

        public static bool IsReleased()
        {
#if UNITY_IPHONE && !UNITY_EDITOR
            return _mgc_isReleasedApp();
#else
            return true;
#endif
        }
    }
}
