/*
 * Holds one dated row of three float readings. The constructor sets all four together, and they
 * stay writable afterwards.
 */
using System;

namespace Shared {
    [Serializable]
    public class COTData {
        public COTData(DateTime date, float commercial, float large, float small) {
            Date = date;
            Commercial = commercial;
            Large = large;
            Small = small;
        }

        public DateTime Date { get; set; }
        public float Commercial { get; set; }
        public float Large { get; set; }
        public float Small { get; set; }
    }
}
