using UnityEngine;

namespace Rentetor.ValleLia.Characteristics
{
    [CreateAssetMenu(fileName = "Characteristic", menuName = "ValleLia/Characteristics/Characteristic")]
    public class Characteristic : RentetorScriptableObject
    {
        /// <summary>
        /// The asset name up to the first '.', the name objective texts write in brackets.
        /// </summary>
        public override string ToString() => name.Split('.')[0];
    }
}
