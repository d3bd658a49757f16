/*
 * Carries one attribute setting: an op-code string, optional display text, a value, and a step and
 * maximum for adjustment. The string constructors store the code as given and leave the text null.
 * The enum constructors store the enum name via ToString and the text via the GetText extension.
 */
using CSDDCHelperAPILib;
using CSDDCHelperAPILib.VCPCodeCmd;
using System;
using Zenas.ClassLib;

namespace CSDDCHelperLib.Entity
{
    [Serializable]
    public class AttributeInfo : JsonResult
    {
        public AttributeInfo()
        { 
        
        }
        public AttributeInfo(string eVCPOpCode)
        {
            this.EVCPOpCode = eVCPOpCode;
        }
        public AttributeInfo(string eVCPOpCode, object value) 
        {
            this.EVCPOpCode = eVCPOpCode;
            this.Value = value;
        }
        public AttributeInfo(StandardeVCPOpCode_E eVCPOpCode, object value) 
        {
            this.EVCPOpCode = eVCPOpCode.ToString();
            this.EVCPOpText = eVCPOpCode.GetText();
            this.Value = value;
        }
        public AttributeInfo(eVCPOpCode_E eVCPOpCode, object value)
        {
            this.EVCPOpCode = eVCPOpCode.ToString();
            this.EVCPOpText = eVCPOpCode.GetText();
            this.Value = value;
        }


        public string EVCPOpCode { get; set; }
        public string EVCPOpText { get; set; }
        public object Value { get; set; }
        /// <summary>
        /// Step defaults to 1 unless a caller sets it; MaxValue stays 0 until assigned.
        /// </summary>
        public int StepValue { get; set; } = 1;
        public int MaxValue { get; set; }
    }
}
