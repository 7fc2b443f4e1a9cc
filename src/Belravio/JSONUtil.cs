using LitJson;

namespace Belravio
{
	public static class JSONUtil
	{
		/// <summary>
		/// True when the data is an object holding the key.
		/// </summary>
		public static bool JsonDataContainsKey (JsonData data, string key)
		{
			return data != null && data.IsObject && data.ContainsKey (key);
		}
	}
}
