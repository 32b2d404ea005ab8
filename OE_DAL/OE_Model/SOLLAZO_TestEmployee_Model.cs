using System;

namespace OE_Model
{
    /// <summary>
    /// Plain property bag; tr_isComplete starts false, and the counts and decimal totals start at 0
    /// until they are assigned.
    /// </summary>
    public class SOLLAZO_TestEmployee_Model
    {
        public Guid tr_id { get; set; }
        public Guid tr_tiid { get; set; }
        public string tr_name { get; set; }
        public string tr_sex { get; set; }
        public string tr_idnumber { get; set; }
        public string tr_tnumber { get; set; }
        public int tr_correct { get; set; }
        public int tr_error { get; set; }
        public decimal tr_sum { get; set; }
        public decimal tr_score { get; set; }
        public bool tr_isComplete { get; set; }
    }
}
