namespace UnityEngine.Purchasing.Security {
    public class AppleTangle
    {
        /// <summary>
        /// The Base64 text is decoded during static initialization, so a malformed string would
        /// make the first use of the class throw.
        /// </summary>
        private static byte[] data = System.Convert.FromBase64String("TywuX+1uTV9iaWZF6SfpmGJubm49CgMGDgEMCk8AAU8bBwYcTwwKHRsGCQYMDhsKTw0WTw4BFk8fDh0bTwAJTxsHCk8bBwoBTw4fHwMGDA4qEXAjBD/5LuarGw1kf+wu6Fzl7jbIamYTeC85fnEbvNjkTFQozLoA0Zsc9IG9C2CkFiBbt81RlheQBKcfAwpPLAodGwYJBgwOGwYAAU8uGmlsOnJha3lre0S/Bij7GWaRmwTi3l83gzVrXeMH3OBysQockAgxCtMVX+1uGV9haWw6cmBubpBra2xtbkEvyZgoIhBnMV9waWw6ckxrd195EC7H95a+pQnzSwR+v8zUi3RFrHBnMV/tbn5pbDpyT2vtbmdf7W5rXwMKTyYBDEFeSV9LaWw6a2R8ci4f73tEvwYo+xlmkZsE4kEvyZgoIhBSSQhP5VwFmGLtoLGEzECWPAU0Cw0DCk8cGw4BCw4dC08bCh0CHE8OBgkGDA4bBgABTy4aGwcAHQYbFl5PDgELTwwKHRsGCQYMDhsGAAFPH0XpJ+mYYm5uampvXw1eZF9maWw6rwxcGJhVaEM5hLVgTmG11Rx2INodDgwbBgwKTxwbDhsKAgoBGxxBXwtaTHokejZy3PuYmfPxoD/Vrjc/5HbmsZYkA5poxE1fbYd3UZc/ZrxcWTVfDV5kX2ZpbDpraXxtOjxefHlfe2lsOmtsfGIuHx8DCk89AAAbaIMSVuzkPE+8V6ve0PUgZQSQRJPEzB79KDw6rsBALtyXlIwfoonMIxZPDhwcGgIKHE8ODAwKHxsOAQwK2HTS/C1LfUWoYHLZIvMxDKck73hiaWZF6SfpmGJubmpqb2ztbm5vM+Ac7g+pdDRmQP3dlysnnw9X8XqaAQtPDAABCwYbBgABHE8ACU8aHApLjYS+2B+wYCqOSKWeAheCiNp4eHDq7Op09lIoWJ3G9C/hQ7ve/323WfYjQhfYguP0s5wY9J0ZvRhfIK5DTwwKHRsGCQYMDhsKTx8AAwYMFkBf7qxpZ0RpbmpqaG1tX+7Zde7cpnYdmjJhuhAw9J1KbNU64CIyYp5ffmlsOmtlfGUuHx8DCk8mAQxBXmpvbO1uYG9f7W5lbe1ubm+L/sZmHwMKTz0AABtPLC5fcXhiX1lfW11nRGluampobW55cQcbGx8cVUBAGGDyUpxEJkd1p5Gh2tZhtjFzuaRSWl1eW19cWTV4YlxaX11fVl1eW1/68RVjyyjkNLt5WFykq2AioXsGvu1ub2lmRekn6ZgMC2puX+6dX0VpcP60cSg/hGqCMRbrQoRZzTgjOoPaVcKbYGFv/WTeTnlBG7pTYrQNeRsHAB0GGxZeeV97aWw6a2x8Yi4fX+1r1F/tbMzPbG1ubW1ubV9iaWYYGEEOHx8DCkEMAAJADh8fAwoMDmlfYGlsOnJ8bm6Qa2pfbG5ukF9ySV9LaWw6a2R8ci4fHwMKTywKHRu2WRCu6Dq2yPbWXS2Ut7oe8RHOPWtpfG06PF58X35pbDprZXxlLh8fCOBn20+YpMNDTwAf2VBuX+PYLKDHsxFNWqVKurZguQS7zUtMfpjOwya3GfBcewrOGPumQm1sbm9uzO1uP8XlurWLk79maFjfGhpO");
        private static int[] order = new int[] { 13,38,39,41,25,52,50,25,30,26,28,31,17,33,41,32,56,42,31,45,38,57,46,38,56,30,42,51,56,40,59,47,55,43,53,49,48,44,44,45,42,41,50,49,46,59,47,53,55,53,52,53,55,55,56,58,59,57,59,59,60 };
        private static int key = 111;

        /// <summary>
        /// This is a readonly field set to true, so the null branch in Data() cannot run as the
        /// code stands.
        /// </summary>
        public static readonly bool IsPopulated = true;

        /// <summary>
        /// Returns null only when IsPopulated is false; otherwise it returns whatever the helper
        /// builds from data, order and key.
        /// </summary>
        public static byte[] Data() {
        	if (IsPopulated == false)
        		return null;
            // All three fields are passed as they are; Data() neither copies nor changes them.
            return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
