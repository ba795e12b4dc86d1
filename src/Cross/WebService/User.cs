/*
 * The web service's answer for a user: the user's generated id and numeric id.
 */
using System;
using Cross;

namespace Cross.WebService
{
    [Serializable]
    public class User : CommonJsonObject
    {
        public string generateId;
        public int userId;
    }
}
