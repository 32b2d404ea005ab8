using System;

namespace OE_Model
{
    /// <summary>
    /// Plain property bag; cq_value is a decimal that starts at 0 until assigned.
    /// </summary>
    public class SOLLAZO_QB_ChoiceQuestion_Model
    {
        public Guid cq_id { get; set; }
        public Guid cq_tid { get; set; }
        public int cq_type { get; set; }
        public string cq_title { get; set; }
        public int cq_number { get; set; }
        public int cq_sort { get; set; }
        public decimal cq_value { get; set; }
    }
}
