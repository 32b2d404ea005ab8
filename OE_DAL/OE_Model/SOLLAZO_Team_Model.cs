using System;

namespace OE_Model
{
    /// <summary>
    /// Plain property bag; the dates start at DateTime.MinValue and the ints at 0.
    /// </summary>
    public class SOLLAZO_Team_Model
    {
        public Guid tm_id { get; set; }
        public Guid tm_gid { get; set; }
        public string tm_name { get; set; }
        public int tm_index { get; set; }
        public int tm_sort { get; set; }
        public DateTime tm_cdate { get; set; }
        public DateTime tm_udate { get; set; }
    }
}
