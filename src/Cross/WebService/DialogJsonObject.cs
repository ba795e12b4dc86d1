/*
 * Holds the notices the web service sends, as one array of entries. Each entry pairs a condition
 * (if-type, value, interval, incentive) with Japanese and English texts and, for its left and
 * center buttons, an action type with an int and a string argument.
 */
using System;
using Cross;

namespace Cross.WebService
{
    /// <summary>
    /// The service's notices, each shown when its if-type holds.
    /// </summary>
    [Serializable]
    public class DialogJsonObject : CommonJsonObject
    {
        public DialogDto[] list;
        public class DialogDto
        {
            public int id;
            public int ifType;
            public int ifValue;
            public int interval;
            public int incentiveType;
            public int incentiveValue;
            public string title;
            public string message;
            public string leftText;
            public string centerText;
            public string titleEn;
            public string messageEn;
            public string leftTextEn;
            public string centerTextEn;
            /// <summary>
            /// The button type picks the action; the base handler in ServerDataDialogBase reads
            /// only the string, as a URL, and ignores the int.
            /// </summary>
            public int leftButtonType;
            public int leftButtonInt;
            public string leftButtonString;
            public int centerButtonType;
            public int centerButtonInt;
            public string centerButtonString;
        }
    }
}
