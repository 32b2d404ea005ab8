using System;

namespace OE_Model
{
    /// <summary>
    /// Plain property bag; ti_time and ti_pass are ints that start at 0.
    /// </summary>
    public class SOLLAZO_TestItem_Model
    {
        public Guid ti_id { get; set; }
        public string ti_name { get; set; }
        public int ti_time { get; set; }
        public Guid ti_tpid { get; set; }
        public int ti_pass { get; set; }
        public string ti_note { get; set; }
    }
}
