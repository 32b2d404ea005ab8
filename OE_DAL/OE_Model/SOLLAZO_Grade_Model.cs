using System;

namespace OE_Model
{
    /// <summary>
    /// Plain property bag; the dates start at DateTime.MinValue until assigned.
    /// </summary>
    public class SOLLAZO_Grade_Model
    {
        public Guid g_id { get; set; }
        public string g_name { get; set; }
        public int g_index { get; set; }
        public int g_sort { get; set; }
        public DateTime g_cdate { get; set; }
        public DateTime g_udate { get; set; }
    }
}
