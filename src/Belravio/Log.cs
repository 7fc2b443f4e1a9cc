/*
 * Wraps Unity's Debug logging so messages are written only when Debug.isDebugBuild is true, which
 * includes the editor, and release players drop them. D, W and E map to the info, warning and
 * error levels, each with a plain overload and a format overload.
 */
using UnityEngine;

namespace Belravio
{
	public static class Log
	{
		public static void D(object message)
		{
			if (Debug.isDebugBuild) {
				Debug.Log(message);
			}
		}

		public static void D(string format, params object[] args)
		{
			if (Debug.isDebugBuild) {
				Debug.LogFormat(format, args);
			}
		}

#region Warning

		public static void W(object message)
		{
			if (Debug.isDebugBuild) {
				Debug.LogWarning(message);
			}
		}

		public static void W(string format, params object[] args)
		{
			if (Debug.isDebugBuild) {
				Debug.LogWarningFormat(format, args);
			}
		}
#endregion
#region Error

		public static void E(object message)
		{
			if (Debug.isDebugBuild) {
				Debug.LogError(message);
			}
		}

		public static void E(string format, params object[] args)
		{
			if (Debug.isDebugBuild) {
				Debug.LogErrorFormat(format, args);
			}
		}
#endregion
	}
}
