using System;
using Cross;

namespace Cross.WebService
{
    /// <summary>
    /// Rows of the service's main settings; int02 is the Unity Ads percent and string01 the store link.
    /// </summary>
    [Serializable]
    public class Main : CommonJsonObject
    {
        public Data[] data;
        public class Data
        {
            public int? int02;
            public string string01;
        }
    }
}
