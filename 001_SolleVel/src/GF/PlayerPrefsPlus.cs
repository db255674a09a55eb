using UnityEngine;

namespace GF
{
    /// <summary>
    /// PlayerPrefs for the types it lacks: a bool is kept as the int 1 or 0.
    /// </summary>
    public static class PlayerPrefsPlus
    {
        public static bool GetBool(string key)
        {
            return PlayerPrefs.GetInt(key, 0) == 1;
        }

        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
