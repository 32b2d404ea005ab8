using System;

namespace OE_Model
{
    /// <summary>
    /// Plain property bag; the dates start at DateTime.MinValue until assigned.
    /// </summary>
    public class SOLLAZO_Book_Model
    {
        public Guid b_id { get; set; }
        public Guid b_tid { get; set; }
        public string b_name { get; set; }
        public int b_index { get; set; }
        public int b_sort { get; set; }
        public DateTime b_cdate { get; set; }
        public DateTime b_udate { get; set; }
    }
}
