/*
 * Play outcomes nested in Service, sent to the server as integer text, e.g. Failure as "2".
 */
using UnityEngine;
using LitJson;
using Cross.WebService;

namespace Cross.WebService
{
    public partial class Service
    {
        public enum StageResultType
        {
            None = 0,
            Success = 1,
            Failure = 2,
            Interruption = 3,
        }
    }
}
