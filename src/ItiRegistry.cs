/*
 * Keeps user settings as name-to-string pairs under two per-user registry subkeys, AutoValue and
 * Default, each wrapped by a lazily created singleton. The constructor reads every value of its
 * subkey once into m_values. After that, the typed properties read and write only that dictionary
 * through Get and Set, and nothing reaches the registry until Save is called. Missing or
 * unparsable values fall back to each property's default, and registry errors are logged rather
 * than thrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using Microsoft.Win32;

namespace Seltelix
{
    /// <summary>
    /// 設定値。AutoValue は最後に選んだ値 (新しいオブジェクトに使う)、Default は既定の設定。
    /// HKCU\Software\SolviRio_Japan\Seltelix の下に保存し、最初に使うときに読む。
    /// </summary>
    public class ItiRegistry
    {
        private const string REGISTRY_PATH = "Software\\SolviRio_Japan\\Seltelix\\";

        private static ItiRegistry s_autoValue;
        /// <summary>
        /// Both are created on first access by the properties below, and the registry is not reread
        /// afterwards, so later changes made outside this process are not seen.
        /// </summary>
        private static ItiRegistry s_default;

        private readonly string m_strKey;
        private readonly Dictionary<string, string> m_values = new Dictionary<string, string>();

        private ItiRegistry(string strKey)
        {
            m_strKey = strKey;
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REGISTRY_PATH + strKey))
                {
                    // A missing subkey leaves m_values empty, so every property returns its
                    // default.
                    if (key != null)
                    {
                        foreach (string strName in key.GetValueNames())
                        {
                            // Values are held as invariant-culture strings whatever their registry
                            // type, which matches the strings Set produces.
                            m_values[strName] = Convert.ToString(key.GetValue(strName), CultureInfo.InvariantCulture);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A read failure is only logged. Values read before it stay, and the rest fall
                // back to defaults.
                ItiApp.WriteLogFile(ex.ToString());
            }
        }

        public static ItiRegistry AutoValue
        {
            get { return s_autoValue ?? (s_autoValue = new ItiRegistry("AutoValue")); }
        }

        public static ItiRegistry Default
        {
            get { return s_default ?? (s_default = new ItiRegistry("Default")); }
        }

        /// <summary>
        /// レジストリに書く
        /// </summary>
        public void Save()
        {
            try
            {
                // CreateSubKey opens the subkey or creates it, so the first save on a fresh
                // profile works. Every entry is written as a string value, and names absent from
                // m_values are left untouched in the registry.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(REGISTRY_PATH + m_strKey))
                {
                    foreach (KeyValuePair<string, string> pair in m_values)
                    {
                        key.SetValue(pair.Key, pair.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                ItiApp.WriteLogFile(ex.ToString());
            }
        }

        /// <summary>
        /// Parses the stored string into T, and returns defaultValue when the name is absent or
        /// parsing fails.
        /// </summary>
        private T Get<T>(string strName, T defaultValue)
        {
            string s;
            if (!m_values.TryGetValue(strName, out s))
            {
                return defaultValue;
            }
            try
            {
                if (typeof(T) == typeof(Color))
                {
                    // Colors are stored as their ARGB integer; for example, Color.Black is stored
                    // as -16777216.
                    return (T)(object)Color.FromArgb(int.Parse(s, CultureInfo.InvariantCulture));
                }
                if (typeof(T).IsEnum)
                {
                    // Enums are parsed by name, which matches the text Convert.ToString writes,
                    // e.g. "Bold, Italic" for a combined FontStyle.
                    return (T)Enum.Parse(typeof(T), s);
                }
                // Other types go through ChangeType with the invariant culture, so "1.5" reads
                // back as 1.5f regardless of the user's locale.
                return (T)Convert.ChangeType(s, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Updates m_values only; call Save to persist the value.
        /// </summary>
        private void Set(string strName, object value)
        {
            m_values[strName] = value is Color ? ((Color)value).ToArgb().ToString(CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Each property maps to a registry value of the same name, and the second argument to Get
        /// is the default used when that value is absent or unreadable.
        /// </summary>
        public bool FontAutoSize { get { return Get("FontAutoSize", false); } set { Set("FontAutoSize", value); } }
        public FontStyle FontStyle { get { return Get("FontStyle", FontStyle.Regular); } set { Set("FontStyle", value); } }
        public bool NoWrap { get { return Get("NoWrap", false); } set { Set("NoWrap", value); } }
        public bool NoBackInPrint { get { return Get("NoBackInPrint", false); } set { Set("NoBackInPrint", value); } }
        public bool IsPrinted { get { return Get("IsPrinted", true); } set { Set("IsPrinted", value); } }
        public float LineSpace { get { return Get("LineSpace", 0f); } set { Set("LineSpace", value); } }
        public float CharDistance { get { return Get("CharDistance", 0f); } set { Set("CharDistance", value); } }
        public short DecimalTransparent { get { return Get("DecimalTransparent", (short)100); } set { Set("DecimalTransparent", value); } }
        public bool StringVertical { get { return Get("StringVertical", false); } set { Set("StringVertical", value); } }
        public int AlignTextHorizon { get { return Get("AlignTextHorizon", 0); } set { Set("AlignTextHorizon", value); } }
        public int AlignTextVertical { get { return Get("AlignTextVertical", 0); } set { Set("AlignTextVertical", value); } }
        public string FontName { get { return Get("FontName", FontFamily.GenericSansSerif.Name); } set { Set("FontName", value); } }
        public Color FontColor { get { return Get("FontColor", Color.Black); } set { Set("FontColor", value); } }
        public float FontSize { get { return Get("FontSize", 12f); } set { Set("FontSize", value); } }
        public bool DefaultFontSizeUseState { get { return Get("DefaultFontSizeUseState", true); } set { Set("DefaultFontSizeUseState", value); } }
        public int DefaultFontSizeMin { get { return Get("DefaultFontSizeMin", 6); } set { Set("DefaultFontSizeMin", value); } }
        public int DefaultFontSizeMax { get { return Get("DefaultFontSizeMax", 72); } set { Set("DefaultFontSizeMax", value); } }
        public bool Use1000 { get { return Get("Use1000", false); } set { Set("Use1000", value); } }
        public bool CheckCurrency { get { return Get("CheckCurrency", false); } set { Set("CheckCurrency", value); } }
        public bool HideZero { get { return Get("HideZero", false); } set { Set("HideZero", value); } }
        public int DecimalPoint { get { return Get("DecimalPoint", 4); } set { Set("DecimalPoint", value); } }
        public int DecimalRound { get { return Get("DecimalRound", 0); } set { Set("DecimalRound", value); } }
        public int Currency { get { return Get("Currency", 0); } set { Set("Currency", value); } }
    }
}
