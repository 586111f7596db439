/*
 * Has the same layout as AppleTangle, with its own Base64 bytes, a 15-entry order table and key
 * 70, and exposes them only through Data().
 */
namespace UnityEngine.Purchasing.Security {
    public class GooglePlayTangle
    {
        private static byte[] data = System.Convert.FromBase64String("Ld3tErW31q34JTt30xSWxrmrhTjsGsNajDdrQn20DFa7xONkL3Ot9lrP+j+toDHFY3gXUIXMAJFIPlsoxEdJRnbER0xExEdHRsD9JNC6tH5dM22BJwPfGXpR0ePXoj/6NSV9Kz/61trEBnvTAdEEpcdb8iNMmiK2uq3i9jm7IkgNS2nVWeI7IwXktEfNYYL0K5Wz3CZmgQCQIAodlc+XIsmAoy9z2/FlMHLRhzP0iWmUrX9QPvoIvfFxBdRN62cz5U0ITfRPECmSuBmtE5elMphb9uDZEPgy12qzh3bER2R2S0BPbMAOwLFLR0dHQ0ZFDRLVkPb3+wADbBDmHhZGdMlinENyXGR7KitIEe5K8xtPIYyFBt0CRyT94pB4++0ZDURFR0ZH");
        private static int[] order = new int[] { 10,3,11,3,7,13,6,7,12,11,13,13,12,13,14 };
        private static int key = 70;

        /// <summary>
        /// IsPopulated is a readonly field set to true, so Data() never takes its null branch here.
        /// </summary>
        public static readonly bool IsPopulated = true;

        public static byte[] Data() {
        	if (IsPopulated == false)
        		return null;
            // Hands the three static fields to the helper and returns its result directly.
            return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
