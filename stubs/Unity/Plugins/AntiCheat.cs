// Stand-in for the Anti-Cheat Toolkit plug-in (CodeStage.AntiCheat): obscured values held XOR-ed with a
// per-instance key, ObscuredPrefs as a store apart from PlayerPrefs (its own keys in the same file, values
// obscured), and the speed-hack detector. Not the real plug-in.
using System;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        readonly int key, hidden;
        /// <summary>
        /// The key comes from the tick count, where the plug-in draws a random one, so values made
        /// within the same tick share a key.
        /// </summary>
        ObscuredInt(int value) { key = Environment.TickCount | 1; hidden = value ^ key; }
        int Value { get { return hidden ^ key; } }
        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.Value; }
        public static ObscuredInt operator ++(ObscuredInt value) { return value.Value + 1; }
        public static ObscuredInt operator --(ObscuredInt value) { return value.Value - 1; }
        public override string ToString() { return Value.ToString(); }
    }

    public struct ObscuredFloat
    {
        readonly int key, hidden;
        ObscuredFloat(float value) { key = Environment.TickCount | 1; hidden = BitConverter.SingleToInt32Bits(value) ^ key; }
        float Value { get { return BitConverter.Int32BitsToSingle(hidden ^ key); } }
        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return value.Value; }
        public string ToString(string format) { return Value.ToString(format); }
        public override string ToString() { return Value.ToString(); }
    }

    public struct ObscuredBool
    {
        readonly byte key, hidden;
        ObscuredBool(bool value) { key = (byte)(Environment.TickCount | 1); hidden = (byte)((value ? 1 : 0) ^ key); }
        bool Value { get { return (hidden ^ key) == 1; } }
        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
        public static implicit operator bool(ObscuredBool value) { return value.Value; }
        public override string ToString() { return Value.ToString(); }
    }

    public static class ObscuredPrefs
    {
        const string Prefix = "ACTk:";
        static readonly byte[] cryptoKey = Encoding.UTF8.GetBytes("e806f6");

        static string Obscure(string value)
        {
            byte[] b = Encoding.UTF8.GetBytes(value);
            for (int i = 0; i < b.Length; i++) b[i] ^= cryptoKey[i % cryptoKey.Length];
            return Convert.ToBase64String(b);
        }

        static string Read(string key)
        {
            string stored = PlayerPrefs.Get(Prefix + key);
            if (stored == null) return null;
            byte[] b = Convert.FromBase64String(stored);
            for (int i = 0; i < b.Length; i++) b[i] ^= cryptoKey[i % cryptoKey.Length];
            return Encoding.UTF8.GetString(b);
        }

        public static bool HasKey(string key) { return PlayerPrefs.Has(Prefix + key); }
        public static void SetInt(string key, int value) { PlayerPrefs.Set(Prefix + key, Obscure(value.ToString())); }
        public static void SetString(string key, string value) { PlayerPrefs.Set(Prefix + key, Obscure(value)); }
        public static int GetInt(string key, int defaultValue = 0) { return int.TryParse(Read(key), out int v) ? v : defaultValue; }
        public static bool GetBool(string key, bool defaultValue = false) { string v = Read(key); return v == null ? defaultValue : v == "1" || v == "True"; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Read(key) ?? defaultValue; }
    }
}

namespace CodeStage.AntiCheat.Detectors
{
    /// <summary>Calls back once when game time runs faster than the machine's clock.</summary>
    public static class SpeedHackDetector
    {
        static Action detected;
        static float startGame;
        static System.Diagnostics.Stopwatch clock;

        static SpeedHackDetector() { Player.AfterFrame += Check; }

        public static void StartDetection(Action callback)
        {
            detected = callback;
            startGame = Time.realtimeSinceStartup;
            clock = System.Diagnostics.Stopwatch.StartNew();
        }

        static void Check(float deltaTime)
        {
            if (detected == null || Time.realtimeSinceStartup - startGame < 1) return;
            // Fires on the first frame where game time since the start exceeds 1.5 times the
            // stopwatch time plus half a second, whereas the plug-in's detector checks at an
            // interval and allows several false positives before calling back.
            if (Time.realtimeSinceStartup - startGame > clock.Elapsed.TotalSeconds * 1.5 + 0.5)
            {
                var cb = detected;
                detected = null;
                cb();
            }
        }
    }
}
