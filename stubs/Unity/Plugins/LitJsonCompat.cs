// Stand-in for the JsonData.Contains(string) of the LitJson build the game was written against: LitJson 0.19.0
// names it ContainsKey.
namespace LitJson
{
    public static class LitJsonCompat
    {
        public static bool Contains(this JsonData data, string key) { return data.ContainsKey(key); }
    }
}
