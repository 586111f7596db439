/*
 * Lets a UI Text change its localization term through the Localize component on its GameObject.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace garlavio.ui
{
    public static class ExtendMethodForLocalize
    {
        public static void SetTerm(this Text label,string term)
        {
            label.GetComponent<Localize>().SetTerm(term);
        }
    }
}
