// Stand-in for I2 Localization (I2.Loc): Localize sets its Text from the current language of the
// source shipped as Resources/I2Languages.json, filling {[Name]} parameters from the registered
// RegisterGlobalParameters; an unknown term leaves the text as it is.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        /// <summary>
        /// Assigning this field in this stub only changes later lookups; in I2 Localization,
        /// setting CurrentLanguage also re-localizes every active Localize component.
        /// </summary>
        public static string CurrentLanguage = "English";
        internal static List<RegisterGlobalParameters> ParamManagers = new List<RegisterGlobalParameters>();
        static Dictionary<string, Dictionary<string, string>> source;

        static Dictionary<string, Dictionary<string, string>> Source
        {
            get
            {
                if (source == null)
                {
                    string path = Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.json");
                    source = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(path))
                        : new Dictionary<string, Dictionary<string, string>>();
                }
                return source;
            }
        }

        public static string GetTranslation(string term)
        {
            if (term == null || !Source.TryGetValue(CurrentLanguage, out var terms) || !terms.TryGetValue(term, out string text)) return null;
            foreach (RegisterGlobalParameters manager in ParamManagers)
            {
                int start;
                while ((start = text.IndexOf("{[", StringComparison.Ordinal)) >= 0)
                {
                    int end = text.IndexOf("]}", start, StringComparison.Ordinal);
                    if (end < 0) break;
                    string value = manager.GetParameterValue(text.Substring(start + 2, end - start - 2));
                    if (value == null) break;
                    text = text.Substring(0, start) + value + text.Substring(end + 2);
                }
            }
            return text;
        }
    }

    public class Localize : MonoBehaviour
    {
        public void SetTerm(string primary)
        {
            string translation = LocalizationManager.GetTranslation(primary);
            if (translation != null) GetComponent<Text>().text = translation;
        }
    }

    public class RegisterGlobalParameters : MonoBehaviour
    {
        public virtual void OnEnable()
        {
            if (!LocalizationManager.ParamManagers.Contains(this)) LocalizationManager.ParamManagers.Add(this);
        }

        public virtual void OnDisable() { LocalizationManager.ParamManagers.Remove(this); }

        public virtual string GetParameterValue(string ParamName) { return null; }
    }
}
