/*
 * Supplies values for named parameters in localized I2 texts from two shared static slots in
 * GlobalVariable.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public static class GlobalVariable
{
    public static int IntNumber;
    public static string String = string.Empty;
}
namespace I2.Loc
{
    public class I2GlobalVariables : RegisterGlobalParameters
    {
        public override string GetParameterValue(string ParamName)
        {
            // Level and GlobalNumber both read IntNumber, and AgeChoose and SkillType both read
            // String, so callers set the slot right before localizing; other names yield null.
            switch (ParamName)
            {
                case "Level": return GlobalVariable.IntNumber.ToString();
                case "AgeChoose": return GlobalVariable.String;
                case "SkillType": return GlobalVariable.String;
                case "GlobalNumber": return GlobalVariable.IntNumber.ToString();
                default: break;
            }

            return null;
        }
    }
}
