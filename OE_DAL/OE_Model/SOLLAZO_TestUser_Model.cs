using System;

namespace OE_Model
{
    /// <summary>
    /// Plain property bag; tu_pass is a plain string and the dates start at DateTime.MinValue.
    /// </summary>
    public class SOLLAZO_TestUser_Model
    {
        public Guid tu_id { get; set; }
        public string tu_name { get; set; }
        public int tu_index { get; set; }
        public string tu_pass { get; set; }
        public string tu_user { get; set; }
        public DateTime tu_cdate { get; set; }
        public DateTime tu_udate { get; set; }
    }
}
